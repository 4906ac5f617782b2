/*
 * Form that keeps a device reference and its parent dialog, and logs its own construction through
 * that parent.
 */
using System.Diagnostics;


namespace ZALNOVIO.SDPlugin1
{
	/// <summary>
	/// Summary description for FormLDC.
	/// </summary>
	public class FormLDC : System.Windows.Forms.Form
	{
		//-------------------------------------------------------------
		// Member Variablen
		//-------------------------------------------------------------
		public EIBA.Interop.EtecDOM.IDevice	_theDevice = null;

		private FormLkUiPlugInDialog ParentWindow;

		public FormLDC(FormLkUiPlugInDialog _Parent)
		{
			// This must be assigned before the log calls below, because they go through the
			// parent.
			ParentWindow = _Parent;

			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Start");
			ParentWindow.Log_Info("Starte Konstruktor FormLDC");
			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Ende");
		}
	}
}
