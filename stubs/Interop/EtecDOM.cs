// Stand-in for the ETS host's EtecDOM interop types: the device, its application program, UI parameters,
// parameter types, device parameters and communication objects, with the members the plug-ins call.
// The data comes from a device description file (XML), read by DeviceFile.
using System;
using System.Collections;
using System.Collections.Generic;

namespace EIBA.Interop.EtecDOM
{
  public struct _RemotableHandle { public int fContext; public long hRemote; }

  public interface IDeviceParameterDialog
  {
    void SetObjects( uint cObjects, ref object theDevice );
    void ShowModal( ref _RemotableHandle hWndOwner );
  }

  // The RCS and SD files name the same base types differently; equal values make them one.
  public enum EtecBaseType
  {
    etecBTNone = 0, etInt64 = 0,
    etecBTUnsigned = 1, etecBTUNumber = 1, etFloat32 = 1,
    etecBTSigned = 2, etecBTNumber = 2, etFloat64 = 2,
    etecBTString = 3, etString = 3,
    etecBTStruct = 4, etecBTEnum = 4, etEnum = 4,
    etecBTArray = 5, etecBTListEnum = 5, etInt32 = 5
  }

  public enum EtecParameterAccessRight
  {
    etecPANone = 0,
    etecPAReadOnly = 1, etecAccessRead = 1, etParameterAccessRead = 1,
    etecPAReadWrite = 2, etecAccessReadWrite = 2
  }

  public interface IParameterEnumValue { string DisplayedValue { get; } int RealValue { get; } }
  public interface IParameterEnumValues : IEnumerable { int Count { get; } }

  public interface IParameterType
  {
    string Name { get; }
    string Description { get; }
    EtecBaseType BaseType { get; }
    int SizeInBits { get; }
    object MinimumValue { get; }
    object MaximumValue { get; }
    IParameterEnumValues ParameterEnumValues { get; }
  }
  public interface ParameterType : IParameterType { }

  public interface ICommunicationObject { string _Key { get; } string Name { get; } }
  public interface RefCommunicationObjects : IEnumerable { int Count { get; } }
  public interface CommunicationObjects : RefCommunicationObjects { }

  public interface IUIParameters : IEnumerable { int Count { get; } }
  public interface RefUIParameters : IUIParameters { }
  public interface UIParameters : IUIParameters { }

  public interface IUIParameter
  {
    string _Key { get; }
    string Name { get; }
    string Description { get; }
    int DisplayOrder { get; }
    int UniqueNumber { get; }
    bool IsPageParameter { get; }
    object DefaultValue { get; }
    ParameterType ParameterType { get; }
    IUIParameter ParentParameter { get; }
    RefUIParameters DependentParameters { get; }
    RefCommunicationObjects DependentCommunicationObjects { get; }
    EtecParameterAccessRight LowAccess { get; }
    string get_Path( UIParameters uiParameters );
  }

  public interface IApplicationProgram
  {
    RefUIParameters TopLevelParameters { get; }
    UIParameters UIParameters { get; }
    CommunicationObjects CommunicationObjects { get; }
    object DeviceType { get; }
    object Version { get; }
  }

  public interface IDeviceParameter
  {
    string _Key { get; }
    string Name { get; }
    object Value { get; set; }
    bool Visible { get; }
    IUIParameter Parameter { get; }
  }
  public interface IDeviceParameters : IEnumerable
  {
    int Count { get; }
    object this[object index] { get; }
    object GetObject( string key );
  }

  public interface IAssociations : IEnumerable { int Count { get; } }
  public interface IDeviceCommunicationObject
  {
    string _Key { get; }
    string Name { get; }
    IAssociations Associations { get; }
  }
  public interface IDeviceCommunicationObjects : IEnumerable
  {
    int Count { get; }
    object this[object index] { get; }
  }
  public interface DeviceCommunicationObjects : IDeviceCommunicationObjects { }

  public interface IDevice
  {
    string Name { get; }
    string Description { get; }
    object IndividualAddress { get; }
    string IndividualAddressText { get; }
    IApplicationProgram ApplicationProgram { get; }
    IDeviceParameters DeviceParameters { get; }
    DeviceCommunicationObjects DeviceCommunicationObjects { get; }
  }

  // ---------------------------------------------------------------- the in-memory model

  /// <summary>A list that serves every collection interface above; indexes from 1, like the host's.</summary>
  public class ItemList<T> : List<T>, RefUIParameters, UIParameters, RefCommunicationObjects, CommunicationObjects,
    IParameterEnumValues, IAssociations, IDeviceCommunicationObjects, DeviceCommunicationObjects
  {
    public object this[object index] { get { return base[Convert.ToInt32( index ) - 1]; } }
  }

  public class EnumValue : IParameterEnumValue
  {
    public string DisplayedValue { get; set; }
    public int RealValue { get; set; }
  }

  public class ParameterTypeData : ParameterType
  {
    public string Name { get; set; }
    public string Description { get; set; }
    public EtecBaseType BaseType { get; set; }
    public int SizeInBits { get; set; }
    public object MinimumValue { get; set; } = DBNull.Value;
    public object MaximumValue { get; set; } = DBNull.Value;
    public ItemList<IParameterEnumValue> EnumValues = new ItemList<IParameterEnumValue>();
    public IParameterEnumValues ParameterEnumValues { get { return EnumValues; } }

    /// <summary>Brings a value into the type the host keeps for this base type and size.</summary>
    public object Normalize( object value )
    {
      if( value == null || value is DBNull ) return DBNull.Value;
      switch( BaseType )
      {
        case EtecBaseType.etecBTString: return Convert.ToString( value );
        case EtecBaseType.etecBTNone: return value;
        case EtecBaseType.etecBTSigned:
          if( SizeInBits == 16 ) return unchecked( (short)Convert.ToInt64( value ) );
          return unchecked( (int)Convert.ToInt64( value ) );
        default: return Convert.ToInt32( value );
      }
    }
  }

  public class CommunicationObject : ICommunicationObject, IDeviceCommunicationObject
  {
    public string _Key { get; set; }
    public string Name { get; set; }
    public ItemList<string> GroupAddresses = new ItemList<string>();
    public IAssociations Associations { get { return GroupAddresses; } }
  }

  public class UIParameter : IUIParameter
  {
    public string _Key { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int DisplayOrder { get; set; }
    public int UniqueNumber { get; set; }
    public bool IsPageParameter { get; set; }
    public object DefaultValue { get; set; } = DBNull.Value;
    public ParameterType ParameterType { get; set; }
    public IUIParameter ParentParameter { get; set; }
    public ItemList<IUIParameter> Dependents = new ItemList<IUIParameter>();
    public RefUIParameters DependentParameters { get { return Dependents; } }
    public ItemList<ICommunicationObject> Objects = new ItemList<ICommunicationObject>();
    public RefCommunicationObjects DependentCommunicationObjects { get { return Objects; } }
    public EtecParameterAccessRight LowAccess { get; set; } = EtecParameterAccessRight.etecPAReadWrite;

    /// <summary>The names from the top-level parameter down to this one, joined by backslashes.</summary>
    public string get_Path( UIParameters uiParameters )
    {
      return ParentParameter == null ? Name : ParentParameter.get_Path( uiParameters ) + "\\" + Name;
    }
  }

  public class ApplicationProgram : IApplicationProgram
  {
    public ItemList<IUIParameter> TopLevel = new ItemList<IUIParameter>();
    public ItemList<IUIParameter> All = new ItemList<IUIParameter>();
    public ItemList<ICommunicationObject> Objects = new ItemList<ICommunicationObject>();
    public RefUIParameters TopLevelParameters { get { return TopLevel; } }
    public UIParameters UIParameters { get { return All; } }
    public CommunicationObjects CommunicationObjects { get { return Objects; } }
    public object DeviceType { get; set; }
    public object Version { get; set; }
  }

  public class DeviceParameter : IDeviceParameter
  {
    object _value;
    public UIParameter UI;
    public DeviceParameter( UIParameter ui, object value, bool visible ) { UI = ui; Value = value; Visible = visible; }
    public string _Key { get { return UI._Key; } }
    public string Name { get { return UI.Name; } }
    public bool Visible { get; set; }
    public IUIParameter Parameter { get { return UI; } }
    public object Value
    {
      get { return _value; }
      set { _value = ( (ParameterTypeData)UI.ParameterType ).Normalize( value ); }
    }
  }

  public class DeviceParameterList : List<IDeviceParameter>, IDeviceParameters
  {
    public ApplicationProgram Program;
    public object this[object index] { get { return base[Convert.ToInt32( index ) - 1]; } }

    /// <summary>Finds a device parameter by its key or by its UI parameter's path; throws when none fits.</summary>
    public object GetObject( string key )
    {
      foreach( IDeviceParameter p in this )
        if( p._Key == key || p.Parameter.get_Path( Program.UIParameters ) == key )
          return p;
      throw new System.Runtime.InteropServices.COMException( "No device parameter " + key, unchecked( (int)0x80070490 ) );
    }
  }

  public class Device : IDevice
  {
    public string Name { get; set; }
    public string Description { get; set; }
    public object IndividualAddress { get; set; }
    public string IndividualAddressText { get; set; }
    public ApplicationProgram Program = new ApplicationProgram();
    public DeviceParameterList Parameters = new DeviceParameterList();
    public ItemList<IDeviceCommunicationObject> Objects = new ItemList<IDeviceCommunicationObject>();
    public IApplicationProgram ApplicationProgram { get { return Program; } }
    public IDeviceParameters DeviceParameters { get { return Parameters; } }
    public DeviceCommunicationObjects DeviceCommunicationObjects { get { return Objects; } }
  }
}
