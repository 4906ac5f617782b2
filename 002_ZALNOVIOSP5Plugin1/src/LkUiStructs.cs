namespace ZALNOVIO.SP5Plugin1
{
    /// <summary>
    /// Object widths in ascending order. The values count up from ot1Bit = 0 without gaps, so each
    /// position matches its filter flag. Inserting a member shifts every value after it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum LkTEnumObjectType               // Typen der Kommunikationsobjekte
    {   
        /// <summary>
        /// -1 lies outside the valid range 0 to 15 and marks an unknown width.
        /// </summary>
        otNone = -1,                            // ungültige Breite
        ot1Bit = 0,                             // FilterFlag nT1Bit
        ot2Bit,                                 // FilterFlag nT2Bit
        ot3Bit,                                 // FilterFlag nT3Bit
        ot4Bit,                                 // FilterFlag nT4Bit
        ot5Bit,                                 // FilterFlag nT5Bit
        ot6Bit,                                 // FilterFlag nT6Bit
        ot7Bit,                                 // FilterFlag nT7Bit
        ot1Byte,                                // FilterFlag nT1Byte
        ot2Byte,                                // FilterFlag nT2Byte
        ot3Byte,                                // FilterFlag nT3Byte
        ot4Byte,                                // FilterFlag nT4Byte
        ot6Byte,                                // FilterFlag nT6Byte
        ot8Byte,                                // FilterFlag nT8Byte
        ot10Byte,                               // FilterFlag nT10Byte
        ot14Byte,                               // FilterFlag nT14Byte
        /// <summary>
        /// otVARDATA is the last value, 15. Its text form is sTrTypVARDATA.
        /// </summary>
        otVARDATA                               // FilterFlag nTVARDATA
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum LkTEnumGroupAddressStyle        // aktuelle Ansicht der Gruppenadressen
    {
        /// <summary>
        /// -1 stands for a view that has not been set.
        /// </summary>
        gasUnknown = -1,                        // erforderlich für alle Daten
        gasTwoLevel = 0,
        gasThreeLevel,
        /// <summary>
        /// The value is fixed at 3, so 2 is not used. Numeric comparisons must not assume the
        /// values are consecutive.
        /// </summary>
        gasFree = 3
     }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum LkTEnumIPConnectionMode         // Modus des Versands per Broadcast
    {                    
        /// <summary>
        /// -1 sits outside the three modes that can actually be used.
        /// </summary>
        icmUnknown = -1,                        // kann nicht eintreten
        /// <summary>
        /// The numbering continues from -1, so icmLocalHost is 0, icmSelected 1 and icmAllLocal 2.
        /// </summary>
        icmLocalHost,                           // nur zum Localhost
        icmSelected,                            // nur an den letzten Geantworteten
        icmAllLocal,                            // alle gefundenen IPs
    }
 
    [System.Runtime.InteropServices.ComVisible(false)]
    public  enum LkPanelPosition                // Position des Panels in der Statusknotendarstellungsliste
    {
        /// <summary>
        /// The explicit values 0 and 1 tie the left and right columns to these panel positions.
        /// </summary>
        ppNames = 0,                            // links = PanelClassNames
        ppValues = 1                            // rechts = PanelClassValues
     }
}
