// Stand-in for the host's project database: reads a device description file (XML) into the EtecDOM model,
// and registers the device's bus side (BusDevice) at its individual address.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using EIBA.Interop.EtecHawk;

namespace EIBA.Interop.EtecDOM
{
  public static class DeviceFile
  {
    static string Attr( XmlElement e, string name, string fallback = null )
    {
      return e.HasAttribute( name ) ? e.GetAttribute( name ) : fallback;
    }

    static int Number( string s )
    {
      return s.StartsWith( "0x" ) ? int.Parse( s.Substring( 2 ), NumberStyles.HexNumber ) : int.Parse( s, CultureInfo.InvariantCulture );
    }

    public static Device Load( string path )
    {
      XmlDocument doc = new XmlDocument();
      doc.Load( path );
      XmlElement root = doc.DocumentElement;
      string[] address = Attr( root, "IndividualAddress", "1.1.1" ).Split( '.' );
      Device device = new Device
      {
        Name = Attr( root, "Name", "" ),
        Description = Attr( root, "Description", "" ),
        IndividualAddressText = Attr( root, "IndividualAddress", "1.1.1" ),
        IndividualAddress = ( int.Parse( address[0] ) << 12 ) | ( int.Parse( address[1] ) << 8 ) | int.Parse( address[2] )
      };
      XmlElement app = (XmlElement)root.SelectSingleNode( "ApplicationProgram" );
      device.Program.DeviceType = Attr( app, "DeviceType", "" );
      device.Program.Version = Attr( app, "Version", "" );
      device.Parameters.Program = device.Program;

      Dictionary<string, ParameterTypeData> types = new Dictionary<string, ParameterTypeData>();
      foreach( XmlElement t in app.SelectNodes( "ParameterType" ) )
      {
        ParameterTypeData type = new ParameterTypeData
        {
          Name = t.GetAttribute( "Name" ),
          Description = Attr( t, "Description", "" ),
          BaseType = (EtecBaseType)Enum.Parse( typeof( EtecBaseType ), Attr( t, "BaseType", "etecBTNone" ) ),
          SizeInBits = Number( Attr( t, "SizeInBits", "8" ) )
        };
        if( t.HasAttribute( "Minimum" ) ) type.MinimumValue = type.Normalize( t.GetAttribute( "Minimum" ) );
        if( t.HasAttribute( "Maximum" ) ) type.MaximumValue = type.Normalize( t.GetAttribute( "Maximum" ) );
        foreach( XmlElement v in t.SelectNodes( "EnumValue" ) )
          type.EnumValues.Add( new EnumValue { RealValue = Number( v.GetAttribute( "Value" ) ), DisplayedValue = v.GetAttribute( "Text" ) } );
        types[type.Name] = type;
      }
      ParameterTypeData none = new ParameterTypeData { Name = "", Description = "", BaseType = EtecBaseType.etecBTNone };

      Dictionary<string, CommunicationObject> objects = new Dictionary<string, CommunicationObject>();
      foreach( XmlElement o in app.SelectNodes( "CommunicationObject" ) )
      {
        CommunicationObject co = new CommunicationObject { _Key = o.GetAttribute( "Key" ), Name = Attr( o, "Name", "" ) };
        foreach( string ga in Attr( o, "GroupAddresses", "" ).Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ) )
          co.GroupAddresses.Add( ga );
        objects[co._Key] = co;
        device.Program.Objects.Add( co );
        device.Objects.Add( co );
      }

      foreach( XmlElement p in app.SelectNodes( "Parameter" ) )
        device.Program.TopLevel.Add( ReadParameter( p, null, device, types, none, objects ) );

      XmlElement bus = (XmlElement)root.SelectSingleNode( "BusDevice" );
      if( bus != null )
        BusDevice.Bus[Convert.ToUInt16( device.IndividualAddress )] = new BusDevice
        {
          MaskVersion = (ushort)Number( Attr( bus, "MaskVersion", "0" ) ),
          Medium = (byte)Number( Attr( bus, "Medium", "0" ) ),
          HardwareType = (byte)Number( Attr( bus, "HardwareType", "0" ) ),
          LoadState = (byte)Number( Attr( bus, "LoadState", "0" ) )
        };
      return device;
    }

    static UIParameter ReadParameter( XmlElement p, UIParameter parent, Device device, Dictionary<string, ParameterTypeData> types,
      ParameterTypeData none, Dictionary<string, CommunicationObject> objects )
    {
      int number = device.Program.All.Count + 1;
      ParameterTypeData type = p.HasAttribute( "Type" ) ? types[p.GetAttribute( "Type" )] : none;
      UIParameter ui = new UIParameter
      {
        _Key = Attr( p, "Key", "P-" + number ),
        Name = Attr( p, "Name", "Parameter" + number ),
        Description = Attr( p, "Description", "" ),
        DisplayOrder = Number( Attr( p, "DisplayOrder", "0" ) ),
        UniqueNumber = Number( Attr( p, "UniqueNumber", number.ToString() ) ),
        IsPageParameter = Attr( p, "Page", "false" ) == "true",
        ParameterType = type,
        ParentParameter = parent,
        LowAccess = Attr( p, "Access", "ReadWrite" ) == "ReadOnly" ? EtecParameterAccessRight.etecPAReadOnly : EtecParameterAccessRight.etecPAReadWrite
      };
      if( p.HasAttribute( "Default" ) ) ui.DefaultValue = type.Normalize( p.GetAttribute( "Default" ) );
      foreach( string key in Attr( p, "Objects", "" ).Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ) )
        ui.Objects.Add( objects[key] );
      device.Program.All.Add( ui );
      device.Parameters.Add( new DeviceParameter( ui, p.HasAttribute( "Value" ) ? p.GetAttribute( "Value" ) : ui.DefaultValue,
        Attr( p, "Visible", "true" ) == "true" ) );
      foreach( XmlElement child in p.SelectNodes( "Parameter" ) )
        ui.Dependents.Add( ReadParameter( child, ui, device, types, none, objects ) );
      return ui;
    }
  }
}
