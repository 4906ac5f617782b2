/*
 * Pairs a device communication object with the path, name, m_nDon number and hierarchy path used
 * to order it. It also supplies three non-generic IComparer classes: one matches an entry's path
 * against a plain string key, one sorts entries by path, and one sorts by hierarchy path with
 * m_nDon as the tie-breaker. Every path comparison ignores case.
 */
using System;
using EIBA.Interop.EtecDOM;

namespace ZALNOVIO.SDPlugin1
{
	/// <summary>
	/// Summary description for LkUiDeviceObject.
	/// </summary>

	[System.Runtime.InteropServices.ComVisible(false)]
	public class LkUiDeviceObject
	{
		public string m_sPath;
		public string m_sName;
		public IDeviceCommunicationObject m_DeviceObject;
		public int m_nDon;//Auftragungsnumber zur Stammzustandserhaltung
		public string m_sHierachiePath;
		public string m_sHelpPathId;

		/// <summary>
		/// m_nDon starts at 0 and both path extras start empty, so all entries built this way tie
		/// on hierarchy path and m_nDon in LkUiDeviceObjectSortHierarchiePath.
		/// </summary>
		public LkUiDeviceObject(string _sPath, IDeviceCommunicationObject _DeviceObject, string sName)
		{
			this.m_sPath = _sPath;
			this.m_DeviceObject = _DeviceObject;
			this.m_sName = sName;
			this.m_nDon = 0;
			this.m_sHierachiePath = "";
			this.m_sHelpPathId = "";
		}

		public LkUiDeviceObject(string _sPath, IDeviceCommunicationObject _DeviceObject)
		{
			this.m_sPath = _sPath;
			this.m_sName = "";
			this.m_DeviceObject = _DeviceObject;
			this.m_nDon = 0;
			this.m_sHierachiePath = "";
			this.m_sHelpPathId = "";
		}

		public LkUiDeviceObject(string _sPath, IDeviceCommunicationObject _DeviceObject, string sName, int _nDon, string _sHierachiePath)
		{
			this.m_sPath = _sPath;
			this.m_DeviceObject = _DeviceObject;
			this.m_sName = sName;
			this.m_nDon = _nDon;
			this.m_sHierachiePath = _sHierachiePath;
			this.m_sHelpPathId = "";
		}

	}




	/// <summary>
	/// Summary description for LkUiDeviceObjectCompare.
	/// </summary>
	/// 
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LkUiDeviceObjectCompare : System.Collections.IComparer
	{
      int System.Collections.IComparer.Compare( Object x, Object y )
      {
			// x must be an entry and y a string key rather than another entry, which suits a
			// lookup such as ArrayList.BinarySearch with a path string on a list sorted by
			// LkUiDeviceObjectSort; the true argument makes the comparison case-insensitive.
			int res = String.Compare( ( x as LkUiDeviceObject ).m_sPath, ( string )y, true );
			return res;
      }
	}

	/// <summary>
	/// Summary description for LkUiDeviceObjectSort.
	/// </summary>
	/// 
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LkUiDeviceObjectSort : System.Collections.IComparer
	{
		int System.Collections.IComparer.Compare( Object x, Object y )
		{
		   int res = String.Compare( ( x as LkUiDeviceObject ).m_sPath, ( y as LkUiDeviceObject ).m_sPath, true );
		   return res;
		}
	}

	/// <summary>
	/// Summary description for LkUiDeviceObjectHierarchiePathSort.
	/// </summary>
	/// 
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LkUiDeviceObjectSortHierarchiePath : System.Collections.IComparer
	{
		int System.Collections.IComparer.Compare( Object x, Object y )
		{
			int res = String.Compare( ( x as LkUiDeviceObject ).m_sHierachiePath, ( y as LkUiDeviceObject ).m_sHierachiePath, true );
			if( res == 0 )
			{
					// Equal hierarchy paths, compared without case, fall back to m_nDon: for paths
					// "A/B" and "a/b" with m_nDon 5 and 3 the result is 2, so x sorts after y.
					res = ( x as LkUiDeviceObject ).m_nDon - (y as LkUiDeviceObject ).m_nDon;
			}
			return res;
		}
	}
}
