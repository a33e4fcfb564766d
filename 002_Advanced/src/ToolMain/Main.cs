using System;

using Teigha.Geometry;

using Teigha.DatabaseServices;
using Teigha.Runtime;
using AcObjectExtensions;
using AcSCurve.Properties;

using Bricscad.ApplicationServices;
using Bricscad.EditorInput;

namespace AcSCurve.ToolMain
{
    public static class AutoCADversion { public const string Version = "V14.000"; }

}
