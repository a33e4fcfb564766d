namespace AcSCurve.ToolMain {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class commands {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal commands() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AcSCurve.ToolMain.commands", typeof(commands).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurve ähnelt.
        /// </summary>
        public static string cmdAcSCurve {
            get {
                return ResourceManager.GetString("cmdAcSCurve", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurve (activates AcSCurveShortKey) ähnelt.
        /// </summary>
        public static string cmdAcSCurve_Description {
            get {
                return ResourceManager.GetString("cmdAcSCurve_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurveBatch ähnelt.
        /// </summary>
        public static string cmdAcSCurveBatch {
            get {
                return ResourceManager.GetString("cmdAcSCurveBatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurveBatch (activates cmdAcSCurveBatch) ähnelt.
        /// </summary>
        public static string cmdAcSCurveBatch_Description {
            get {
                return ResourceManager.GetString("cmdAcSCurveBatch_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurveStandardConfig ähnelt.
        /// </summary>
        public static string cmdAcSCurveStandardConfig {
            get {
                return ResourceManager.GetString("cmdAcSCurveStandardConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurveStandardConfig (activates cmdAcSCurveStandardConfig) ähnelt.
        /// </summary>
        public static string cmdAcSCurveStandardConfig_Description {
            get {
                return ResourceManager.GetString("cmdAcSCurveStandardConfig_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurveUnregister ähnelt.
        /// </summary>
        public static string cmdAcSCurveUnregister {
            get {
                return ResourceManager.GetString("cmdAcSCurveUnregister", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cmdAcSCurveUnregister (Remove AcSCurve from registry) ähnelt.
        /// </summary>
        public static string cmdAcSCurveUnregister_Description {
            get {
                return ResourceManager.GetString("cmdAcSCurveUnregister_Description", resourceCulture);
            }
        }
    }
}
