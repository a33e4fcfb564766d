using System;
using System.Drawing;

namespace AcSCurve.ToolMain
{
    /// <summary>
    /// Defines the command
    /// </summary>
    class CommandInfo
    {
        /// <summary>
        /// Name of this Command
        /// </summary>
        private String _Name;
        /// <summary>
        /// Actual executing Command (Textcommand)
        /// </summary>
        private String _Command;
        /// <summary>
        /// Description of this Command
        /// </summary>
        private String _Description;
        /// <summary>
        /// Creationverification of ribbonbutton
        /// </summary>
        private bool _CreateRibbonButton;
        /// <summary>
        /// button for disired Size (default 24)
        /// </summary>
        private byte[] _ImageData;

        /// <summary>
        /// getter/setter for Name of this Command
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// getter/setter for actually executing Command (Textcommand)
        /// </summary>
        public String Command
        {
            get { return _Command; }
            set { _Command = value; }
        }

        /// <summary>
        /// Getter/Setter of Description of this Command
        /// </summary>
        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Message when Loading (when applicable)
        /// </summary>
        public String LoadMessage
        {
            get { return "-> " + _Description + ": \"" + _Command + "\""; }
        }

        /// <summary>
        /// gettr/setter of creationverification of ribbonbutton
        /// </summary>
        public bool CreateRibbonButton
        {
            get { return _CreateRibbonButton; }
            set { _CreateRibbonButton = value; }
        }
        
        /// <summary>
        /// getter/setter of button for disired Size (default 24)
        /// </summary>
        public byte[] ImageData
        {
            get { return _ImageData; }
            set { _ImageData = value; }
        }


        /// <summary>
        /// default constructor with only command name
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_CreateButton"></param>
        public CommandInfo(String _cmd, bool _CreateButton)
        {
            _Command = _cmd;
            _Description = _cmd;
            _Name = _cmd;
            _CreateRibbonButton = _CreateButton;
        }


        /// <summary>
        /// default constructor with only command name and Image
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_CreateButton"></param>
        /// <param name="_img"></param>
        public CommandInfo(String _cmd, bool _CreateButton, Bitmap _img)
        {
            _Command = _cmd;
            _Description = _cmd;
            _Name = _cmd;
            _CreateRibbonButton = _CreateButton;

            System.IO.MemoryStream _ms = new System.IO.MemoryStream();
            _img.Save(_ms, System.Drawing.Imaging.ImageFormat.Bmp);

            _ImageData = _ms.ToArray();
        }


        /// <summary>
        /// constructor with command name and Description
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_beschreibung"></param>
        /// <param name="_CreateButton"></param>
        public CommandInfo(String _cmd, String _beschreibung, bool _CreateButton)
        {
            _Name = _cmd;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;

            SetEmptyImage();
        }


        /// <summary>
        /// constructor with command name, Description and Image
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_beschreibung"></param>
        /// <param name="_CreateButton"></param>
        /// <param name="_img"></param>
        public CommandInfo(String _cmd, String _beschreibung, bool _CreateButton, Bitmap _img)
        {
            _Name = _cmd;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;

            System.IO.MemoryStream _ms = new System.IO.MemoryStream();
            _img.Save(_ms, System.Drawing.Imaging.ImageFormat.Bmp);

            _ImageData = _ms.ToArray();
        }

        /// <summary>
        /// constructor with command name and Description and specific Methodename for CommandMethod
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_beschreibung"></param>
        /// <param name="_name"></param>
        /// <param name="_CreateButton"></param>
        public CommandInfo(String _cmd, String _beschreibung, String _name, bool _CreateButton)
        {
            _Name = _name;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;

            SetEmptyImage();
        }


        /// <summary>
        /// constructor with command name and Description and specific Methodename for CommandMethod and Image
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_beschreibung"></param>
        /// <param name="_name"></param>
        /// <param name="_CreateButton"></param>
        /// <param name="_img"></param>
        public CommandInfo(String _cmd, String _beschreibung, String _name, bool _CreateButton, Bitmap _img)
        {
            _Name = _name;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;

            System.IO.MemoryStream _ms = new System.IO.MemoryStream();
            _img.Save(_ms, System.Drawing.Imaging.ImageFormat.Bmp);

            _ImageData = _ms.ToArray();
        }

        /// <summary>
        /// assigns an image[24] from assembly to image data
        /// </summary>
        private void SetEmptyImage()
        {
            Bitmap _bmp = AcSCurve.Properties.Resources.cmdIcon;

            System.IO.MemoryStream _ms = new System.IO.MemoryStream();
            _bmp.Save(_ms, System.Drawing.Imaging.ImageFormat.Bmp);

            _ImageData = _ms.ToArray();
        }
    }
}
