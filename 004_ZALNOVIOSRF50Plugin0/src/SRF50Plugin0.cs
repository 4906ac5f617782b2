/*
 * Declares four enumerations hidden from COM by ComVisible(false); they hold only named integer
 * constants and no logic.
 */
using System.Security.Cryptography;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EIBA.Interop.EtecFwk;
using EIBA.Interop.EtecDOM;
using EIBA.Interop.EtecHawk;
using System.Xml.XPath;

namespace ZALNOVIO.SRF50Plugin0
{
	#region Helper classes

	[ComVisible(false)]
	public enum LkPanelPosition
	{
		ppNames,
		ppValues
	}

	[ComVisible(false)]
	public enum LkVisibilityOperator
	{
		voLess,
		voGreater,
		voLessEqual,
		voGreaterEqual,
		voEqual,
		voNotEqual
	}

	[ComVisible(false)]
	public enum LkSprachen
	{
		spDeutsch,
		spEnglisch,
		spSpanisch,
		spNiederlaendisch,
		spFranzoesisch,
		spNorwegisch,
		spRussisch,
		spPolnisch,
		/// <summary>
		/// spGeladen is set explicitly to 15, so the members above take 0 through 7 and the values
		/// 8 through 14 have no name.
		/// </summary>
		spGeladen = 15
	}

	[ComVisible(false)]
	public enum LkCharSet
	{
		/// <summary>
		/// cpUnknown takes value 0, so a default or uninitialized LkCharSet reads as cpUnknown.
		/// </summary>
		cpUnknown,
		cp1250_0,
		cp1250_1,
		cp1250_2,
		cp1251_0,
		cp1251_1,
		cp1251_2,
		cp1252_0,
		cp1252_1,
		cp1252_2
	}
	#endregion
}
