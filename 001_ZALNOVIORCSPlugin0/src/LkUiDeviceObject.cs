/*
 * Holds one communication object of a device together with its path string, an optional display
 * name, a number and a hierarchy path, plus an extra string that starts empty. The three
 * constructors differ only in how many of these fields they fill; the rest start as 0 or empty
 * strings. Three non-generic comparers order such objects for ArrayList-style sorting and
 * searching. The path sorter and the path search comparer both compare case-insensitively, so a
 * list sorted with the one can be binary-searched with the other using a plain string key. The
 * third comparer orders by hierarchy path and then by number.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using System.Collections;

//############################################################################
namespace ZALNOVIO.RCSPlugin0
{
  /// <summary>
  /// Zusatzinformationen zu einem Datenpunkt im Sende-/Empfangsbereich
  /// </summary>
  [ComVisible(false)]
  public class LkUiDeviceObject
  {
    public String m_sPath;
    public String m_sName;
    public EIBA.Interop.EtecDOM.IDeviceCommunicationObject m_DeviceObject;
    public int m_nDon; // don oder Block
    public string m_sHierachiePath; // nach [] vor dem Komma
    public string m_sHelpPathId;
    /// <summary>
    /// Konstruktor1
    /// </summary>
    public LkUiDeviceObject( string _sPath, EIBA.Interop.EtecDOM.IDeviceCommunicationObject _DeviceObject, string sName )
    {
      m_sPath = _sPath;
      m_DeviceObject = _DeviceObject;
      m_sName = sName;
      // noch zu befüllen
      m_nDon = 0;
      // Empty strings rather than null keep the hierarchy sort comparing real values until the
      // fields are set.
      m_sHierachiePath = "";
      m_sHelpPathId = "";
    }
    /// <summary>
    /// Konstruktor2
    /// </summary>
    public LkUiDeviceObject( string _sPath, EIBA.Interop.EtecDOM.IDeviceCommunicationObject _DeviceObject )
    {
      m_sPath = _sPath;
      // Without a name argument the name is empty, not null.
      m_sName = "";
      m_DeviceObject = _DeviceObject;
      // noch zu befüllen
      m_nDon = 0;
      m_sHierachiePath = "";
      m_sHelpPathId = "";
    }
    /// <summary>
    /// Konstruktor3
    /// </summary>
    public LkUiDeviceObject( string _sPath, EIBA.Interop.EtecDOM.IDeviceCommunicationObject _DeviceObject, string sName, int _nDon, string _sHierachiePath )
    {
      m_sPath = _sPath;
      m_DeviceObject = _DeviceObject;
      m_sName = sName;
      m_nDon = _nDon;
      m_sHierachiePath = _sHierachiePath;
      m_sHelpPathId = "";
    }
  }
  //###################################################################################################################
  /// <summary>
  /// Vergleich zweier Objekte
  /// </summary>
  [ComVisible( false ) ]
  public class LkUiDeviceObjectCompare : System.Collections.IComparer
  {
    // Implementiert die IComparer.Compare() Anforderungen.
    int System.Collections.IComparer.Compare( object x, object y )
    {
      // The roles are fixed: x must be a list element and y the string key, as in
      // ArrayList.BinarySearch with this comparer. Any other type makes the cast fail or leaves a
      // null reference.
      int iResult = 0;
      // x = copy in PinvAdrGaList, y = search compare value
      iResult = String.Compare( ( x as LkUiDeviceObject ).m_sPath, (String)y,true );
      return iResult;
    }
  }
  //###################################################################################################################
  /// <summary>
  /// Vergleich zweier Objekte
  /// </summary>
  [ComVisible( false )]
  public class LkUiDeviceObjectSort : System.Collections.IComparer
  {
    // Implementiert die IComparer.Compare() Anforderungen.
    int System.Collections.IComparer.Compare( object x, object y )
    {
      int iResult = 0;
      // Paths that differ only in case compare equal, so their relative order after sorting is not
      // defined by this comparer.
      iResult = String.Compare( ( x as LkUiDeviceObject ).m_sPath, ( y as LkUiDeviceObject ).m_sPath, true );
      return iResult;
    }
  }
  //###################################################################################################################
  /// <summary>
  /// Vergleich zweier Objekte
  /// </summary>
  [ComVisible( false )]
  public class LkUiDeviceObjectSortHierarchiePath : System.Collections.IComparer
  {
    // Implementiert die IComparer.Compare() Anforderungen.
    int System.Collections.IComparer.Compare( object x, object y )
    {
      int iResult = 0;
      iResult = String.Compare( ( x as LkUiDeviceObject ).m_sHierachiePath, ( y as LkUiDeviceObject ).m_sHierachiePath, true );

      if( iResult == 0)
      {
        // Ties on hierarchy path, which is compared ignoring case, fall back to the number. For
        // example "A" with 3 against "a" with 5 gives 3 - 5 = -2, so x sorts first.
        iResult = ( x as LkUiDeviceObject ).m_nDon - ( y as LkUiDeviceObject ).m_nDon;
      }

      return iResult;
    }
  }
  //###################################################################################################################
}
