using System;



namespace AcObjectExtensions
{
    public struct AcTableNames
    {
        public const string Layer = "LAYER";
        public const string Block = "BLOCK";
        public const string Style = "STYLE";
        public const string LTyp = "LTYP";
        public const string Appid = "APPID";
        public const string DimStyle = "DIMSTYLE";
        public const string ViewPort = "VIEWPORT";
        public const string View = "VIEW";
        public const string Ucs = "UCS";
    }
    public enum LispDataTypeXRecord : short
    {
        ///<summary>
        ///T_atom
        ///</summary>
        T_atom = 5021,
        ///<summary>
        ///Nil
        ///</summary>
        Nil = 5019,
        ///<summary>
        ///ListBegin
        ///</summary>
        ListBegin = 5016,
        ///<summary>
        ///ListEnd
        ///</summary>
        ListEnd = 5017,
        ///<summary>
        ///DottedPair
        ///</summary>
        DottedPair = 5018,



        /// <summary>
        /// Int16
        /// </summary>
        Int16 = 5003,

        /// <summary>
        /// Text
        /// </summary>
        Text = 1000,

        /// <summary>
        /// Double
        /// </summary>
        Double = 1040,

        /// <summary>
        /// Int32
        /// </summary>
        Int32 = 1070,

        /// <summary>
        /// Id
        /// </summary>
        ObjetcId = 1005,

        /// <summary>
        /// Point2D: 2 Fließkommazahlen für die Koordinaten x und y
        /// </summary>
        Point2D = 1010,

        /// <summary>
        /// Point3D: 3 Fließkommazahlen für die Koordinaten x, y und z
        /// </summary>
        Point3D = 1011,

        /// <summary>
        /// LayerName: Textwert (LispDataType.Text) für den Layernamen der Entity im Zielsystem
        /// </summary>
        LayerName = 1003,

        /// <summary>
        /// LispDataType.String
        /// </summary>
        String = 1,


    }
}
