/*
 * Collects the plugin's fixed settings in one static class: splash timing and image naming, the
 * TCP connection settings, the handshake XML texts, the element and attribute names of the sync
 * XML, the transport-width labels and the default language. Every member is const, so its value is
 * copied into each assembly that uses it at that assembly's compile time. A change here therefore
 * takes effect only after those callers are rebuilt.
 */
namespace ZALNOVIO.SP5Plugin1
{
    using System;
    
    /// <summary>
    /// ComVisible(false) keeps this class out of COM exposure even when the assembly as a whole is
    /// marked COM-visible.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class LkUiKonstanten
    {
        public const int nSplashDuration = 400;         // ca 0.1 - 0.2 s Dauer bei normaler CPU-Last
        public const string sSplashImageNameAddition = "Splash";
        /// <summary>
        /// Held without a leading dot, so a file name built from it needs the dot added separately.
        /// </summary>
        public const string sSplashImageExtension = "jpg";
        public const bool fDebugFileAusgabe = false;

        /// <summary>
        /// An enum-typed constant; icmLocalHost is the member right after icmUnknown and has the
        /// value 0.
        /// </summary>
        public const LkTEnumIPConnectionMode IPConnectionMode = LkTEnumIPConnectionMode.icmLocalHost;
        public const int nIPPort = 43434;
        public const int nReceiveTCPBufferSize = 100000;        //new queuing uses this filesize as limit
        public const int nReceiveTCPWaitTime = 100;
        public const int nReceiveTCPWaitIterations = 100;
        public const int nReceiveTCPDelay = 150;                // Wartezeit auf die Initialisierung des WinDesigner
        /// <summary>
        /// Each handshake text is one complete string: an XML declaration, a CR LF pair, then a
        /// root element named like sRootTag. The selected and rejected variants differ only in the
        /// Value of SyncOK, and the server-accepted variant carries SyncReady instead, so an exact
        /// string match depends on every character, line break included.
        /// </summary>
        public const string strAutorize
                = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ZALNOVIO.ETT.KNXSync />";
        public const string strAutorizeSelected 
                = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ZALNOVIO.ETT.KNXSync><SyncOK Value=true /></ZALNOVIO.ETT.KNXSync>";
        public const string strAutorizeRejected
                = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ZALNOVIO.ETT.KNXSync><SyncOK Value=false /></ZALNOVIO.ETT.KNXSync>";
        public const string strAutorizeServerAccepted
                = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ZALNOVIO.ETT.KNXSync><SyncReady Value=true /></ZALNOVIO.ETT.KNXSync>";

        /// <summary>
        /// Uses a 24-hour clock, a comma and a space between date and time, and three
        /// fractional-second digits, so timestamps carry millisecond resolution.
        /// </summary>
        public const string sSyncTimeStampFormat = "yyyy-MM-dd, HH:mm:ss.fff";
        /// <summary>
        /// Closing tag of an element whose name is sRootTag with .Base appended.
        /// </summary>
        public const string sBaseDataEnd = "</ZALNOVIO.ETT.KNXSync.Base>";
        public const string sRootTagBaseMeta = "SyncBaseMeta";
        public const string sEmptyGUID = "00000000-0000-0000-0000-000000000000";

        // new for new skeleton
        public const string sXSDFile = "ELKAKNXSync2.xsd";
        public const string sSXI = "xsi";
        /// <summary>
        /// The standard XML Schema instance namespace, conventionally bound to the prefix held in
        /// sSXI.
        /// </summary>
        public const string sSchemaNameSpace = "http://www.w3.org/2001/XMLSchema-instance";
        public const string sZALNOVIONameSpace = "http://www.zalnovio.example/ETT/ETS/Sync";
        // Hauptschlüsselwort
        public const string sRootTag = "ZALNOVIO.ETT.KNXSync";
       // Weitere Schlüsselwörter ...
        public const string sObjektTag = "Object";
        public const string sDeviceObjektsTag = "DeviceObjects";
        public const string sMainGroupTag = "MainGroup";
        public const string sMiddleGroupTag = "MiddleGroup";
        public const string sGroupAddrList = "GroupAddressList";
        public const string sRangeTag = "GroupRange";
        public const string sRangeStartTag = "RangeStart";
        public const string sRangeEndTag = "RangeEnd";
        public const string sSubGroupTag = "SubGroup";
        public const string sName = "Name"; // ETS: Attribut = Text,  KNX.Web: Element
        public const string sNumber = "Number"; // ETS: Attribut = Nummer im Gewerk, KNX.Web: Element
        public const string sFunctionText = "FunctionText";
        public const string sDescription = "Description";
        public const string sValue = "Value";
        public const string sGroupAddrs = "GroupAddresses";
        public const string sFlags = "Flags";
        public const string sIsReadEnabled = "IsReadEnabled";
        public const string sIsCommEnabled = "IsCommEnabled";
        public const string sIsTransmitEnabled = "IsTransmitEnabled";
        public const string sIsWriteEnabled = "IsWriteEnabled";
        public const string sTransmission = "Transmission";
        public const string sPriority = "Priority";
        public const string sTransport = "Transport";
        public const string sType = "Type";
        public const string sGroupAddress= "GroupAddress";

        /// <summary>
        /// The priority spellings mix case: Alarm and System start upper-case, while high and low
        /// are lower-case. An ordinal comparison treats any other capitalisation as a different
        /// value.
        /// </summary>
        public const string sPrioAlarm = "Alarm";
        public const string sPrioHigh = "high";
        public const string sPrioLow = "low";
        public const string sPrioSystem = "System";

        public const string sTrTypUndefined = "";
        /// <summary>
        /// From here to sTrTypVARDATA, the sixteen labels follow LkTEnumObjectType from ot1Bit to
        /// otVARDATA in the same order. Bit stays lower-case while Byte is capitalised.
        /// </summary>
        public const string sTrTyp1Bit = "1 bit";
        public const string sTrTyp2Bit = "2 bit";
        public const string sTrTyp3Bit = "3 bit";
        public const string sTrTyp4Bit = "4 bit";
        public const string sTrTyp5Bit = "5 bit";
        public const string sTrTyp6Bit = "6 bit";
        public const string sTrTyp7Bit = "7 bit";
        public const string sTrTyp1Byte = "1 Byte";
        public const string sTrTyp2Byte = "2 Byte";
        public const string sTrTyp3Byte = "3 Byte";
        public const string sTrTyp4Byte = "4 Byte";
        public const string sTrTyp6Byte = "6 Byte";
        public const string sTrTyp8Byte = "8 Byte";
        public const string sTrTyp10Byte = "10 Byte";
        public const string sTrTyp14Byte = "14 Byte";
        public const string sTrTypVARDATA = "VARDATA";

        // Spracheinstellungen und weitere nützliche Konstanten:
        public const string sDefaultDefaultLCID = "1031"; //default-DeLu: 1031, Default-En: 1033; 3081:EnAu; 3079: DeAu usw
        /// <summary>
        /// These two names describe the language of sDefaultDefaultLCID, so they stop matching it
        /// if the default LCID is changed without them.
        /// </summary>
        public const string sDefaultEnglishName = "German";
        public const string sDefaultNativeName = "Deutsch";
    }
}
