/*
 * Carries the data attached to one parameter-panel line: either a device parameter or a plain
 * panel text, plus a line position.
 */
namespace ZALNOVIO.SDPlugin1
{
	/// <summary>
	/// Summary description for LkUiTagDataControl.
	/// </summary>
	/// 

	[System.Runtime.InteropServices.ComVisible(false)]
	internal class LkUiTagDataControl
	{
		//-----------------------------------------------------------------
		// property variables
		public EIBA.Interop.EtecDOM.IDeviceParameter _DeviceParameter;
		public int _nLinepos;
		
		public string _sPaneltext;

		//-----------------------------------------------------------------
		// constructors
		public LkUiTagDataControl()
		{
			this._DeviceParameter = null;
			// Only the empty constructor uses -1 for the line position; the other two start at 0,
			// so -1 marks an object built with neither a parameter nor a text.
			this._nLinepos = -1;
			this._sPaneltext = "";
		}
		public LkUiTagDataControl(EIBA.Interop.EtecDOM.IDeviceParameter DeviceParameter)
		{
			this._DeviceParameter = DeviceParameter;
			this._nLinepos = 0;

			this._sPaneltext = "";
		}

		public LkUiTagDataControl(string sText)
		{
			this._DeviceParameter = null;
			this._sPaneltext = sText;
			this._nLinepos = 0;
		}

	}
}
