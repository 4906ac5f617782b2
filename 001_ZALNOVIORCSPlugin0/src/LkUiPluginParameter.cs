/*
 * Holds the dialog's window layout settings and its user-interface texts as public, mutable
 * fields, each filled with a fixed default when the object is built. The constructor logs through
 * the parent form before and after it assigns the defaults, so that parent must not be null.
 * Nothing here checks ranges or reads the fields back.
 */
using EIBA.Interop.EtecDOM;
using EIBA.Interop.EtecHawk;
using EIBA.Interop.EtecFwk;


namespace ZALNOVIO.RCSPlugin0
{
	/// <summary>
	/// Summary description for LkUiPluginParameter.
	/// </summary>
	/// 
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LkUiPluginParameter
	{
		//Globales Member
		private FormLkUiPlugInDialog	ParentWindow;

		//Window Parameters
		public int					nWindowWidth;
		public int					nWindowHeight;
		public int					nTreeRatio;
		public int					nParameterRatio;

		//Extended parameter name width 
		public int					nParaNameRatio;
		public bool					fResizeParaColumns;
		public int					nMinNameColumnWidth;
		public int					nMinValueColumnWidth;

		//Window control parameters
		public bool					fWindowSizable;
		public bool					fTreeViewSizable;

		//Texts for languageless User Interface
		public string				sNoParameter;

		public string				sCapAssocWarn;
		public string				sMsgAssocWarn;

		public string				sCapResetWarn;
		public string				sMsgResetWarn;

		public string				sBtnOK;
		public string				sBtnCancel;
		public string				sBtnReset;
		public string				sBtnHelp;

		public string				sMsgInvalidValue;

		public bool					fPlugInInit;
		
		public LkUiPluginParameter(FormLkUiPlugInDialog _Parent)
		{
			ParentWindow = _Parent;
			// With no arguments, StackFrame describes the current frame, so this line logs the
			// constructor's own name, ".ctor".
			ParentWindow.Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
			ParentWindow.Log_Info("Konstruktor LkUiPluginParameter");

			this.nWindowWidth = 100;
			this.nWindowHeight = 100;
			// Both ratios start at 50, so by default the two add up to 100; nothing here enforces
			// that sum.
			this.nTreeRatio = 50;
			this.nParameterRatio = 50;

			this.nParaNameRatio = 50;
			this.fResizeParaColumns = true;
			// These are lower bounds for the name and value columns; the value column's floor is
			// the larger one.
			this.nMinNameColumnWidth = 100;
			this.nMinValueColumnWidth = 250;
			
			this.fWindowSizable	= false;
			this.fTreeViewSizable = false;

			// The default texts are German; a caller may replace any of them after construction.
			this.sNoParameter = "Für diesen Knoten sind keine Parameter verfügbar.";

			this.sCapAssocWarn = "Warnung";
			// The \r\n pairs break the message onto separate lines when it is shown.
			this.sMsgAssocWarn = "Durch diese Änderung werden Gruppenzuordnungen ungültig.\r\nWollen Sie diese wirklich löschen?";

			this.sCapResetWarn = "Gerät zurücksetzen";
			this.sMsgResetWarn = "Durch diesen Vorgang werden alle Geräteparameter auf Werkseinstellung zurückgesetzt." +
				"\r\nDadurch ungültig gewordene Gruppenzuordnungen werden gelöscht.\r\n\r\nWollen Sie den Vorgang fortsetzen?";

			this.sBtnOK		= "OK";
			this.sBtnCancel	= "Abbrechen";
			this.sBtnReset	= "Standard";
			this.sBtnHelp	= "Hilfe";

			this.sMsgInvalidValue = "Der eingegebene Wert ist ungültig.";

			// Starts false; nothing in this constructor sets it to true.
			this.fPlugInInit = false;

			ParentWindow.Log_Info("Konstruktor LkUiPluginParameter");
			ParentWindow.Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
		}		
	}
}
