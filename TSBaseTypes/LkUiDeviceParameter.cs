/*
 * Holds a cached device parameter under a string key and provides the IComparer classes used to
 * sort and search collections of such entries or of host parameter objects. The entries can be
 * sorted by key, or by hierarchy path with display order as the tie-break, and a sorted list can
 * be searched directly for a key string. Host UI parameters can be sorted by display order in
 * either direction, and enum values ascending by their real value.
 */
using System;
using System.Runtime.InteropServices;
using EIBA.Interop.EtecDOM;

namespace TSBaseTypes
{
  /// <summary>
  /// Ein zwischengespeicherter Device-Parameter mit Schlüssel und Hilfe-Pfad
  /// </summary>
  [ComVisible( false )]
  public class LkUiDeviceParameter
  {
    /// <summary>
    /// Both LkUiDeviceParameterSort and LkUiDeviceParameterCompare compare this key ignoring case,
    /// so a list sorted with the first can be binary-searched with the second.
    /// </summary>
    public string m_sPath;                  // Schlüssel des Parameters
    public string m_sName;
    public IDeviceParameter m_DeviceParameter;
    public int m_nDon;                      // DisplayOrder
    public string m_sHierachiePath;
    public string m_sHelpPathId;

    /// <summary>
    /// Only the key and the host parameter are set here. The name, hierarchy path and help id start
    /// as "" and the display order as 0, so unfilled entries compare equal under the hierarchy
    /// sort.
    /// </summary>
    public LkUiDeviceParameter( string _sPath, IDeviceParameter _DeviceParameter )
    {
      m_sPath = _sPath;
      m_DeviceParameter = _DeviceParameter;
      m_sName = "";
      m_nDon = 0;
      m_sHierachiePath = "";
      m_sHelpPathId = "";
    }
  }

  /// <summary>
  /// Vergleich eines Parameters mit einem Schlüssel (für BinarySearch)
  /// </summary>
  [ComVisible( false )]
  public class LkUiDeviceParameterCompare : System.Collections.IComparer
  {
    int System.Collections.IComparer.Compare( object x, object y )
    {
      // x must be a list element and y the searched key string, the order in which Array and
      // ArrayList BinarySearch call the comparer. Swapping them makes the cast on x give null.
      // Because case is ignored, "abc" finds "ABC".
      return String.Compare( ( x as LkUiDeviceParameter ).m_sPath, (String)y, true );
    }
  }

  /// <summary>
  /// Sortierung nach Schlüssel
  /// </summary>
  [ComVisible( false )]
  public class LkUiDeviceParameterSort : System.Collections.IComparer
  {
    int System.Collections.IComparer.Compare( object x, object y )
    {
      return String.Compare( ( x as LkUiDeviceParameter ).m_sPath, ( y as LkUiDeviceParameter ).m_sPath, true );
    }
  }

  /// <summary>
  /// Sortierung nach Hierarchiepfad, dann DisplayOrder
  /// </summary>
  [ComVisible( false )]
  public class LkUiDeviceParameterSortHierarchiePath : System.Collections.IComparer
  {
    int System.Collections.IComparer.Compare( object x, object y )
    {
      int iResult = String.Compare( ( x as LkUiDeviceParameter ).m_sHierachiePath, ( y as LkUiDeviceParameter ).m_sHierachiePath, true );
      if( iResult == 0 )
        iResult = ( x as LkUiDeviceParameter ).m_nDon - ( y as LkUiDeviceParameter ).m_nDon;
      return iResult;
    }
  }

  /// <summary>
  /// UI-Parameter aufsteigend nach DisplayOrder
  /// </summary>
  [ComVisible( false )]
  public class LkIUiParameterSortLess : System.Collections.IComparer
  {
    int System.Collections.IComparer.Compare( object x, object y )
    {
      return ( (IUIParameter)x ).DisplayOrder.CompareTo( ( (IUIParameter)y ).DisplayOrder );
    }
  }

  /// <summary>
  /// UI-Parameter absteigend nach DisplayOrder
  /// </summary>
  [ComVisible( false )]
  public class LkIUiParameterSortGreater : System.Collections.IComparer
  {
    int System.Collections.IComparer.Compare( object x, object y )
    {
      // Swapping the operands reverses the order, so a display order of 5 sorts before 2.
      return ( (IUIParameter)y ).DisplayOrder.CompareTo( ( (IUIParameter)x ).DisplayOrder );
    }
  }

  /// <summary>
  /// Enum-Werte aufsteigend nach RealValue
  /// </summary>
  [ComVisible( false )]
  public class LkIUiEnumSortLess : System.Collections.IComparer
  {
    int System.Collections.IComparer.Compare( object x, object y )
    {
      return ( (IParameterEnumValue)x ).RealValue.CompareTo( ( (IParameterEnumValue)y ).RealValue );
    }
  }
}
