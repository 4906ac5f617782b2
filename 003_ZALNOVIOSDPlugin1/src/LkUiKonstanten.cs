/*
 * Collects the plugin's fixed layout sizes, parameter type names, numeric node keys, memory
 * address ranges and default settings as const members of one class. Because every member is
 * const, C# compiles each value directly into the code that uses it, so a change only reaches
 * other assemblies once they are rebuilt. The constructor does nothing, and the class holds no
 * state.
 */
namespace ZALNOVIO.SDPlugin1
{
	/// <summary>
	/// Summary description for LkUiKonstanten.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LkUiKonstanten
	{

		//Strukturdefinitionen
		public const int	nStepProgress = 17;

		//Konstanten fuer den Treeviewei
		public const int	TableControlMargin = 0;
		public const int	TablePanelWidth = 20;
		public const int	TablePanelHeight = 20;
		/// <summary>
		/// Labels reuse the panel size, so both stay 20 by 20 and change together whenever the
		/// panel constants change.
		/// </summary>
		public const int	TableLabelWidth = TablePanelWidth;
		public const int	TableLabelHeight = TablePanelHeight;
		public const int	TablePanelButtonWidth = 10;
		public const int	TablePanelButtonHeight = 10;
		public const int	TablePanelButtonPositionX = 2;
		public const int	TablePanelButtonPositionY = 4;
		/// <summary>
		/// Derived at compile time: 20 * 1.2 = 24, and the cast drops any fraction.
		/// </summary>
		public const int	TableTextSizeBroadening = (int)(TablePanelWidth * 1.2);

		public const int	TablePanelTextBoxMinWidth = 50;
		public const int	TableComboBoxMinWidth = 50;
		
		public const int	TableButtonSizeX	= 20;
		public const int	TableButtonSizeY	= 20;

		//Eine fixe Anzahl an Ebenen 
		public const int	nAnzKnotenEbenen = 1;// Anz Knotenebenen 1

		// Konstanten fuer den Geraetetext
		public const string sDummyName = "DummyKnoten";
		public const string sNameHeader = "Headline";
		public const string sNamePicture = "Pictureline";
		public const string sNameHelpPara = "HelpPara";	//Name des Hilfeparameters
		public const string sNameLFloatPara = "Type_LFloat";
		public const string sNameSFloatPara = "Type_SFloat";
		public const string sNameUIFreigabe = "Type_UI_Freigabe";
		public const string sNameUIDependent = "Type_UI_Dependent";

		public const string sNameProzent0_255 = "Type_Prozent_0...255";
		/// <summary>
		/// These three values end in an underscore, while the other type names do not.
		/// </summary>
		public const string sNameStringSize0 = "Type_Text0_";
		public const string sNameStringSize1 = "Type_Text1_";
		public const string sNameStringSize2 = "Type_Text2_";
		public const string sNameKanalfunktion = "Type_KanalFunktion";

		public const string sNameRaum = "NameRaum";
		public const string sNameGewerk = "NameGewerk";
		public const string sNameKanal = "Bezeichnung";//Name des Knotenstrings
		public const string sNameKanalBase = "Kanal";

		public const string sNameEinbauort1 = "Type_Einbauort1Raeume";		
		public const string sNameEinbauort2 = "Type_Einbauort2Raeume";		
		public const string sNameEinbauort3 = "Type_Einbauort3Raeume";		
		public const string sNameEinbauort4 = "Type_Einbauort4Raeume";		
		public const string sNameEinbauort5 = "Type_Einbauort5Raeume";		
		public const string sNameEinbauort6 = "Type_Einbauort6Raeume";		
		public const string sNameEinbauort7 = "Type_Einbauort7Raeume";		
		public const string sNameEinbauort8 = "Type_Einbauort8Raeume";
		public const string sNameRaumauswahl = "Type_Raumauswahl";		
		public const string sNameEinbauort = "Type_Einbauort";		
		public const string sNameGewerkauswahl = "Type_Gewerkauswahl";		
		public const string sNameKanalauswahl25 = "Type_Kanalauswahl_25";
		public const string sNameKanalauswahl30 = "Type_Kanalauswahl_30";
		public const string sNameRaumknoten = "Type_Raumknoten";

		//Devicefonterstellung		
		public const string sNameDeviceFont0 = "Jung";
		public const string sNameDeviceFont1 = "Jung";
		public const string sNameDeviceFont2 = "Jung";
		
		public const int	nTextSize0 =  12;
		public const int	nTextSize1 =  10;
		public const int	nTextSize2 =  10;

		/// <summary>
		/// Composite format strings for String.Format: G10 keeps at most ten significant digits, so
		/// 1.234567891234 becomes "1.234567891"; nSFLoatDigits repeats that count of 10.
		/// </summary>
		public const string sFormatLFloat = "{0:G10}";
		public const string sFormatSFloat = "{0:G10}";
		public const int	nSFLoatDigits = 10;

		/// <summary>
		/// Numbered consecutively from 10 to 40 with no gaps or repeats; adding new entries at the
		/// end leaves the existing numbers unchanged.
		/// </summary>
		public const int	nDONPluginParaNode				= 10;
		public const int	nDONWindowWidth					= 11;
		public const int	nDONWindowHeight				= 12;
		public const int	nDONTreeRatio					= 13;
		public const int	nDONParameterRatio				= 14;
		public const int	nDONParaNameRatio				= 15;
		public const int	nDONResizeParaColumns			= 16;
		public const int	nDONMinNameColumnWidth			= 17;
		public const int	nDONMinValueColumnWidth			= 18;
		public const int	nDONWindowSizable				= 19;
		public const int	nDONTreeViewSizable				= 20;
		public const int	nDONTextNoParameter1			= 21;
		public const int	nDONTextNoParameter2			= 22;
		public const int	nDonTextCapAssocWarn			= 23;
		public const int	nDonTextMsgAssocWarn1			= 24;
		public const int	nDonTextMsgAssocWarn2			= 25;
		public const int	nDonTextMsgAssocWarn3			= 26;
		public const int	nDonTextMsgAssocWarn4			= 27;
		public const int	nDonTextMsgResetWarn1			= 28;
		public const int	nDonTextMsgResetWarn2			= 29;
		public const int	nDonTextMsgResetWarn3			= 30;
		public const int	nDonTextMsgResetWarn4			= 31;
		public const int	nDonTextMsgResetWarn5			= 32;
		public const int	nDonTextMsgResetWarn6			= 33;
		public const int	nDonTextCapResetWarn			= 34;
		public const int	nDonTextBtnOK					= 35;
		public const int	nDonTextBtnCancel				= 36;
		public const int	nDonTextBtnReset				= 37;
		public const int	nDonTextBtnHelp					= 38;
		public const int	nDonPlugInInit					= 39;
		public const int	nDonTextInvalidValue			= 40;

		//Konstanten fuer die Komex-Datenbasis (numerische Referenzen)
		public const int	nDONRootNode					= 100;
		public const int	nDONDisplayNode					= 700;
		public const int	nDONSprachePara					= 735;

		public const int	nDONRoomsNode					= 900;
		/// <summary>
		/// Resolves to 900 + 5 = 905.
		/// </summary>
		public const int	nDONRoomsNumberNode				= nDONRoomsNode + 5;

		public const int	nDONSectionsNode				= 950;
		/// <summary>
		/// Resolves to 950 + 50 = 1000, the same value as nDONChannels0108Node, so the two cannot
		/// both appear as case labels in one switch.
		/// </summary>
		public const int	nDONSectionsNumberNode			= nDONSectionsNode + 50;

		public const int	nDONChannels0108Node			= 1000;
		public const int	nDONChannels0916Node			= 1001;
		public const int	nDONChannels1723Node			= 1002;
		public const int	nDONChannels2430Node			= 1004;

		public const int	nDONWeatherAvailNode			= 1100;
		/// <summary>
		/// Built on the root node rather than on nDONWeatherAvailNode: 100 + 672 = 772.
		/// </summary>
		public const int	nDONWeatherNANode				= nDONRootNode + 672;

		public const int	nDONFunctionChoiceNode			= 1031;

		/// <summary>
		/// Both address ranges line up with dwPageSize. 119808 is 468 * 256, and the text range
		/// spans 1536 bytes, six pages, up to 121343 inclusive. 128000 is 500 * 256, and the
		/// charset range spans 2048 bytes, eight pages, up to 130047.
		/// </summary>
		public const uint	dwPageSize						= 256;
		public const uint	dwAddressTexteStart				= 119808;  //Start adresse von 120-'theoretischer Adresse'
		public const uint	dwAddressTexteEnd				= 121343;  //End adresse von 120-'theoretischer Adresse'
		public const uint	dwAddressCharsetStart			= 128000;           
		public const uint	dwAddressCharsetEnd				= 130047;

		//Konstanten fuer den Dump
		public const int	nDefaultHelpFileVerschachtelungstiefe	= 3;
		public const string sDefaultHelpIdentifier					= "#id";
		/// <summary>
		/// Kept as a string, not a number; 1031 is the Windows locale ID for German (Germany).
		/// </summary>
		public const string sDefaultDefaultLCID						= "1031";
		public const bool	fDefaultCountDatabase					= false;
		public const bool	fDefaultCheckDatabase					= false;
		public const bool	fDefaultMakeXmlDump						= false;
		public const bool	fDefaultShowHelpIndex					= false;
		public const bool	fDefaultShowParamIDs					= false;

		//Konstanten für die GUI, TreeViewkonfiguration
		public const int	nMaxAnz			= 10;	//max. Anzahl an UiParametern -> siehe aber IDP
		/// <summary>
		/// Four distinct one-byte codes from 0x01 to 0x04; 0 is not among them.
		/// </summary>
		public const byte	bStopApplication= 0x01;
		public const byte	bLoadStart		= 0x02;
		public const byte	bLoadData		= 0x03;
		public const byte	bLoadStop		= 0x04;

		/// <summary>
		/// All members are const, so an instance adds nothing; C# only reaches const values through
		/// the class name.
		/// </summary>
		public LkUiKonstanten()
		{
		}
	}
}
