/*
 * Holds two parallel sets of UI text data: compile-time constants naming entries in the .resx
 * resource files, and static fields carrying German texts for the same entries. Each X_Name
 * constant in the first block has a field X_Val with the same stem in the second block. The
 * pairing exists only by name; nothing in the class links a key to its text. The constants are
 * inlined into callers when they compile, while the _Val fields are ordinary mutable statics that
 * any code can reassign at run time.
 */
namespace ZALNOVIO.SP5Plugin1
{
    /// <summary>
    /// ComVisible(false) keeps the class out of COM exposure even in a COM-visible assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class LkUiStrings
    {
        // diese Konstanten verweisen auf Resourcen in den *.resx Dateien
        public const string sButtonOKContent_Name = "sButtonOKContent";
        /// <summary>
        /// Several keys differ in spelling or case from their own field names, so a key cannot be
        /// derived from a field name; always reference the constant itself.
        /// </summary>
        public const string sButtonAbbrechenContent_Name = "sButtonAbbrContent";
        public const string sButtonLookForServersContent_Name = "sButtonLookForServersContent";
        public const string sbuttonSynchronizeWithSelectedServerContent_Name = "sButtonSynchronizeWithSelectedServerContent";
        /// <summary>
        /// Keys for six server-list column headings, indices 0 to 5, each paired with a _Val
        /// fallback further down.
        /// </summary>
        public const string slistViewServersColumns0Text_Name = "slistViewServersColumns0Text";
        public const string slistViewServersColumns1Text_Name = "slistViewServersColumns1Text";
        public const string slistViewServersColumns2Text_Name = "slistViewServersColumns2Text";
        public const string slistViewServersColumns3Text_Name = "slistViewServersColumns3Text";
        public const string slistViewServersColumns4Text_Name = "slistViewServersColumns4Text";
        public const string slistViewServersColumns5Text_Name = "slistViewServersColumns5Text";
        /// <summary>
        /// A second key tied to column 2, distinct from the heading key
        /// slistViewServersColumns2Text_Name.
        /// </summary>
        public const string slistViewServersColumns2DefaultText_Name = "slistViewServersColumns2DefaultText";
        /// <summary>
        /// Keys for the sync information table: two header texts, one for the tool and one for ETS,
        /// followed by nine further labels.
        /// </summary>
        public const string sTableSyncInfoHeaderToolText_Name = "sTableSyncInfoHeaderToolText";
        public const string sTableSyncInfoHeaderETSText_Name = "sTableSyncInfoHeaderETSText";
        public const string sTableSyncInfoManufacturerText_Name = "sTableSyncInfoManufacturerText";
        public const string sTableSyncInfoAppNrText_Name = "sTableSyncInfoAppNrText";
        public const string sTableSyncInfoAppVerText_Name = "sTableSyncInfoAppVerText";
        public const string sTableSyncInfoDeviceIDText_Name = "sTableSyncInfoDeviceIDText";
        public const string sTableSyncInfoSyncTimeText_Name = "sTableSyncInfoSyncTimeText";
        public const string sTableSyncInfoDeviceNameText_Name = "sTableSyncInfoDeviceNameText";
        public const string sTableSyncInfoDescriptionText_Name = "sTableSyncInfoDescriptionText";
        public const string sTableSyncInfoPhysAddrText_Name = "sTableSyncInfoPhysAddrText";
        public const string sTableSyncInfoETSProjectText_Name = "sTableSyncInfoETSProjectText";

        /// <summary>
        /// Keys for the four TVNode captions.
        /// </summary>
        public const string sTextTVNodeObjekte_Name = "sTextTVNodeObjekte";
        public const string sTextTVNodeGAs_Name = "sTextTVNodeGAs";
        public const string sTextTVNodeProjectGAs_Name = "sTextTVNodeProjectGAs";
        public const string sTextTVNodeProjectParts_Name = "sTextTVNodeProjectParts";

        /// <summary>
        /// Keys for the sync title and its result and error messages. The fallback texts show that
        /// the UDP keys cover no tool being found or the designer refusing, and the TCP key covers
        /// the tool not answering.
        /// </summary>
        public const string sTextSynchronisierung_Name = "sTextSynchronisierung";
        public const string sTextSynchronisierenFehlerDaten_Name = "sTextSynchronisierenFehlerDaten";
        public const string sTextSynchronisierenFehlerVerbindung_Name = "sTextSynchronisierenFehlerVerbindung";
        public const string sTextSynchronisierenFehlerUDPVerbindung_Name = "sTextSynchronisierenFehlerUDPVerbindung";
        public const string sTextSynchronisierenAbbruchUDPVerbindung_Name = "sTextSynchronisierenAbbruchUDPVerbindung";
        public const string sTextSynchronisierenFehlerTCPVerbindung_Name = "sTextSynchronisierenFehlerTCPVerbindung";
        public const string sTextMsgSyncDatenuebernahme_Name = "sTextMsgSyncDatenuebernahme";
        public const string sTextMsgSyncDatenuebernahmeFehler_Name = "sTextMsgSyncDatenuebernahmeFehler";
        public const string sTextMsgSyncKonflikte_Name = "sTextMsgSyncKonflikte";
        public const string sTextMsgSyncGAAnsichtFehler_Name = "sTextMsgSyncGAAnsichtFehler";

        /// <summary>
        /// Keys for progress texts, running from searching for the tool through connecting,
        /// receiving and evaluating data to Fertig. They are followed by the server-search caption
        /// and the not-ready and not-available messages.
        /// </summary>
        public const string sTextSucheTool_Name = "sTextSucheTool";
        public const string sTextToolgefunden_Name = "sTextToolgefunden";
        public const string sTextMitToolverbinden_Name = "sTextMitToolverbinden";
        public const string sTextMitToolverbunden_Name = "sTextMitToolverbunden";
        public const string sTextEmpfangeDaten_Name = "sTextEmpfangeDaten";
        public const string sTextDatenempfangen_Name = "sTextDatenempfangen";
        public const string sTextDatenauswerten_Name = "sTextDatenauswerten";
        public const string sTextObjekteauswerten_Name = "sTextObjekteauswerten";
        public const string sTextGruppenadressenauswerten_Name = "sTextruppenadressenauswerten";
        public const string sTextAuswertungvollständig_Name = "sTextAuswertungvollständig";
        public const string sTextVerbindungbeendet_Name = "sTextVerbindungbeendet";
        public const string sTextDatenbankabfragen_Name = "sTextDatenbank abfragen";
        public const string sTextFertig_Name = "sTextFertig";
        public const string sTextServersucheCap_Name = "sTextServersuche";
        public const string sTextServerNotReady_Name = "sTextServerNotReady";
        public const string sTextServerNotAvailable_Name = "sTextServerNotAvailable";

        /// <summary>
        /// Keys for the conflict display: two list headings and the captions for its two sides, ETS
        /// and the tool.
        /// </summary>
        public const string sTextObjektKonflikte_Name = "sTextObjektKonflikte";
        public const string sTextETS_Name = "sTextETS";
        public const string sTextProjektierungstool_Name = "sTextProjektierungstool";
        public const string sTextGAKonflikte_Name = "sTextGAKonflikte";

        /// <summary>
        /// File-dialog filter captions; only display names are kept here, and no filter patterns
        /// appear in this class.
        /// </summary>
        public const string sTextFilterTextdateien_Name = "sTextFilterTextdateien";
        public const string sTextFilterAlleDateien_Name = "sTextFilterAlleDateien";
        /// <summary>
        /// Keys for five button captions, three labels and one message.
        /// </summary>
        public const string sTextButtonOk_Name = "sTextButtonOk";
        public const string sTextButtonStartSync_Name = "sTextButtonStartSync";
        public const string sTextButtonMerge_Name = "sTextButtonMerge";
        public const string sTextButtonApply_Name = "sTextButtonApply";
        public const string sTextButtonSaveConflicts_Name = "sTextButtonSaveConflicts";
        public const string sTextLabelETS_Name = "sTextLabelETS";
        public const string sTextLabelTool_Name = "sTextLabelTool";
        public const string sTextLabelPlugin_Name = "sTextLabelPlugin";
        public const string sTextMsgNoDownload_Name = "sTextMsgNoDownload";

       //Geben die Texte selbst an um bei Fehlern in den *.resx den Programmstart zu gewährleisten
        public static string sButtonOKContent_Val = "Schließen";                            // sOKButtonContent
        /// <summary>
        /// The _Val fields are static but not readonly, so any code can replace a fallback at run
        /// time, for example with a text read from resources. Until something assigns them, they
        /// hold these literals.
        /// </summary>
        public static string sButtonAbbrechenContent_Val = "Abbrechen";                     // sAbbruchButtonContent
        public static string sButtonLookForServersContent_Val = "Suche Projektierungstool"; // sButtonLookForServersContent
        public static string sbuttonSynchronizeWithSelectedServerContent_Val = "Synchronisieren"; // sButtonSynchronizeWithSelectedServerContent

        /// <summary>
        /// Fallback headings for columns 0 to 5, with the index matching the key constants above.
        /// </summary>
        public static string slistViewServersColumns0Text_Val = "Name"; // listViewServersColumns0Text
        public static string slistViewServersColumns1Text_Val = "Info"; // listViewServersColumns1Text
        public static string slistViewServersColumns2Text_Val = "";     // listViewServersColumns2Text
        public static string slistViewServersColumns3Text_Val = "";     // listViewServersColumns3Text
        public static string slistViewServersColumns4Text_Val = "";     // listViewServersColumns4Text
        public static string slistViewServersColumns5Text_Val = "";     // listViewServersColumns5Text
        /// <summary>
        /// Fallback for the column-2 key kept apart from the column 2 heading.
        /// </summary>
        public static string slistViewServersColumns2DefaultText_Val = "neu"; // listViewServersColumns2DefaultText

        /// <summary>
        /// Fallbacks for the sync information table, in the same order as its keys.
        /// </summary>
        public static string sTableSyncInfoHeaderToolText_Val = "Projektierungstool"; // sTableSyncInfoHeaderToolText
        public static string sTableSyncInfoHeaderETSText_Val = "ETS"; // sTableSyncInfoHeaderETSText
        public static string sTableSyncInfoManufacturerText_Val = "Hersteller"; // sTableSyncInfoManufacturerText
        public static string sTableSyncInfoAppNrText_Val = "Applikationsnummer"; // sTableSyncInfoAppNrText
        public static string sTableSyncInfoAppVerText_Val = "Applikationsversion"; // sTableSyncInfoAppVerText
        public static string sTableSyncInfoDeviceIDText_Val = "Geräte ID"; // sTableSyncInfoDeviceIDText
        public static string sTableSyncInfoSyncTimeText_Val = "Synchronisierungszeit"; // sTableSyncInfoSyncTimeText
        public static string sTableSyncInfoDeviceNameText_Val = "Gerätename"; // sTableSyncInfoDeviceNameText
        public static string sTableSyncInfoDescriptionText_Val = "Beschreibung"; // sTableSyncInfoDescriptionText
        public static string sTableSyncInfoPhysAddrText_Val = "Physikalische Adresse"; // sTableSyncInfoPhysAddrText
        public static string sTableSyncInfoETSProjectText_Val = "ETS Projektname"; // sTableSyncInfoETSProjectText

        public static string sTextTVNodeObjekte_Val = "Objekte";
        public static string sTextTVNodeGAs_Val = "Gruppenadressen";
        public static string sTextTVNodeProjectGAs_Val = "Projekt-Gruppenadressen";
        public static string sTextTVNodeProjectParts_Val = "Gebäude/Gewerke";

        public static string sTextSynchronisierung_Val = "Synchronisierung";
        public static string sTextSynchronisierenFehlerDaten_Val = "Es konnten keine Daten zur Synchronisierung empfangen werden";
        public static string sTextSynchronisierenFehlerVerbindung_Val = "Es konnte keine Verbindung zur Synchronisierung hergestellt werden";
        public static string sTextSynchronisierenFehlerUDPVerbindung_Val = "Es konnte kein Projektierungstool gefunden werden";
        /// <summary>
        /// Unlike the other UDP message, this fallback reports that the GUI designer refused, not
        /// that the search failed.
        /// </summary>
        public static string sTextSynchronisierenAbbruchUDPVerbindung_Val = "Der GUI-Designer hat die Synchronisierug abgelehnt";
        public static string sTextSynchronisierenFehlerTCPVerbindung_Val = "Das Tool antwortet nicht";
        public static string sTextMsgSyncDatenuebernahme_Val = "Die synchronisierten Daten wurden in die ETS und das Projektierungstool übernommen";
        public static string sTextMsgSyncDatenuebernahmeFehler_Val = "Die synchronisierten Daten wurden nicht in die ETS und das Projektierungstool übernommen!";
        /// <summary>
        /// The two longest fallbacks ask the user to act: resolve the marked conflicts and restart,
        /// or set the group address view to match on both sides.
        /// </summary>
        public static string sTextMsgSyncKonflikte_Val = "Die Daten können nicht synchronisiert werden. Bitte beheben Sie die markierten Konflikte und starten Sie dann die Synchronisierung erneut";
        public static string sTextMsgSyncGAAnsichtFehler_Val = "Die Gruppenadressenansicht in der ETS stimmt nicht mit der Ansicht im Projektierungstool überein. Bitte stellen Sie die Ansicht auf beiden Seiten gleich ein";

        /// <summary>
        /// Fallbacks for the progress keys, in the same order as those keys.
        /// </summary>
        public static string sTextSucheTool_Val = "Suche Tool";
        public static string sTextToolgefunden_Val = "Tool gefunden";
        public static string sTextMitToolverbinden_Val = "Mit Tool verbinden";
        public static string sTextMitToolverbunden_Val = "Mit Tool verbunden";
        public static string sTextEmpfangeDaten_Val = "Empfange Daten";
        public static string sTextDatenempfangen_Val = "Daten empfangen";
        public static string sTextDatenauswerten_Val = "Daten auswerten";
        public static string sTextObjekteauswerten_Val = "Objekte auswerten";
        public static string sTextGruppenadressenauswerten_Val = "Gruppenadressen auswerten";
        public static string sTextAuswertungvollständig_Val = "Auswertung vollständig";
        public static string sTextVerbindungbeendet_Val = "Verbindung beendet";
        public static string sTextDatenbankabfragen_Val = "Datenbank abfragen";
        public static string sTextFertig_Val = "Fertig";
        public static string sTextServersucheCap_Val = "Serversuche";
        /// <summary>
        /// Distinct from sTextServerNotAvailable_Val: this text covers a tool that has not enabled
        /// synchronisation, while the other covers no tool being reachable at all.
        /// </summary>
        public static string sTextServerNotReady_Val = "Es ist kein Projektierungstool zur Synchronisation bereit. Bitte aktivieren Sie im Projektierungstool die Synchronisierung und starten Sie den Vorgang erneut.";
        public static string sTextServerNotAvailable_Val = "Es ist kein Projektierungstool erreichbar";

        /// <summary>
        /// Headings for the two conflict lists: objects linked in ETS but deleted in the tool, and
        /// group addresses whose transport width differs between ETS and the tool.
        /// </summary>
        public static string sTextObjektKonflikte_Val = "Objekte, die in der ETS verbunden sind und im Projektierungstool gelöscht wurden:";
        public static string sTextETS_Val = "ETS";
        public static string sTextProjektierungstool_Val = "Projektierungstool";
        public static string sTextGAKonflikte_Val = "Gruppenadressen in der ETS, die eine andere Transportbreite als im Projektierungstool haben:";

        public static string sTextFilterTextdateien_Val = "Textdateien";
        public static string sTextFilterAlleDateien_Val = "Alle Dateien";
        /// <summary>
        /// Same text as sButtonOKContent_Val but a separate field, so changing one leaves the other
        /// as it is.
        /// </summary>
        public static string sTextButtonOk_Val = "Schließen";
        public static string sTextButtonStartSync_Val = "Vergleichen";
        public static string sTextButtonMerge_Val = "Zusammenführen";
        public static string sTextButtonApply_Val = "Übernehmen";
        public static string sTextButtonSaveConflicts_Val = "Konflikte speichern";
        /// <summary>
        /// ETS and Projektierungstool each appear in several fields here, among them the sync table
        /// headers, sTextETS_Val and sTextProjektierungstool_Val. Each is its own field and must be
        /// edited on its own.
        /// </summary>
        public static string sTextLabelETS_Val = "ETS";
        public static string sTextLabelTool_Val = "Projektierungstool";
        public static string sTextLabelPlugin_Val = "Ergebnis";
        public static string sTextMsgNoDownload_Val = "Bitte verwenden Sie zur Programmierung das Projektierungstool";
    }
}
