namespace AcSCurve.Properties {
    /// <summary>
    ///   Ressourcen des PlugIns. cmdIcon ist ein leerer Platzhalter (24x24) für die Befehlssymbole.
    /// </summary>
    internal class Resources {
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap (leer, 24x24).
        /// </summary>
        internal static global::System.Drawing.Bitmap cmdIcon {
            get {
                return new global::System.Drawing.Bitmap(24, 24);
            }
        }
    }
}
