// Stand-in for the ETS host's EtecHawk interop types: device management over the bus and its callback.
// The bus is simulated: BusDevice is a device in memory, found by its individual address.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EIBA.Interop.EtecHawk
{
  public interface IErrorInfo { void GetDescription( out string description ); }

  public interface IHawkUICallback
  {
    void QueryContinue();
    void OnProgress( uint ulProgress, uint ulProgressMax, uint ulStatusCode, string szStatusText );
    void OnError( int hr, IErrorInfo pErrorInfo, uint uMbType );
    void GetLCID( out uint plcid );
  }

  public enum DEVICE_ACCESS_TYPE { DEVICE_ACCESS_TYPE_DEVICE_ADDRESS = 1 }

  public struct DEVICE_ACCESS
  {
    public uint dwAccessKey;
    public DEVICE_ACCESS_TYPE eAccess;
    public ushort wIndividualAddr;
  }

  [Flags]
  public enum WRITE_OPTIONS { WRITE_OPT_NONE = 0, WRITE_OPT_FLASH_WRITE = 1, WRITE_OPT_FLASH_VERIFY = 2 }

  [Guid( "5C1D7A40-2E7B-4B0F-9B8A-6C1F0D3E2A11" )]
  public interface IDeviceDescriptor { void GetMaskVersion( out ushort maskVersion ); }

  public interface IDeviceManagement
  {
    void Connect();
    void Disconnect();
    void Restart();
    void GetDeviceDescriptor( ref Guid riid, out IntPtr ppv );
    void ReadProp( byte bObjectIndex, byte bPropertyID, int nElementIndex, ushort wNumElements, ushort wStartElement, uint dwFlags, out byte pData );
    void WriteProp( byte bObjectIndex, byte bPropertyID, int nElementIndex, ushort wNumElements, ushort wStartElement, uint dwFlags, ref byte pData, ref byte pAbortCode, WRITE_OPTIONS options );
  }

  public interface IDeviceManagementInit
  {
    void SetAccess( DEVICE_ACCESS access, uint flags );
    void SetCallback( IHawkUICallback callback );
  }

  /// <summary>A device on the simulated bus: its mask, properties and the memory a load writes.</summary>
  public class BusDevice : IDeviceDescriptor
  {
    public static readonly Dictionary<ushort, BusDevice> Bus = new Dictionary<ushort, BusDevice>();

    public ushort MaskVersion;
    public byte Medium;
    public byte HardwareType;
    public byte LoadState;
    public readonly Dictionary<uint, byte> Memory = new Dictionary<uint, byte>();
    /// <summary>Each data telegram as it was written: its address and its 8 bytes.</summary>
    public readonly List<KeyValuePair<uint, byte[]>> Writes = new List<KeyValuePair<uint, byte[]>>();
    public bool Stopped;
    public int Restarts;
    public int Disconnects;
    uint loadAddress;

    public void GetMaskVersion( out ushort maskVersion ) { maskVersion = MaskVersion; }

    public byte[] ReadProp( byte obj, byte prop )
    {
      if( obj == 0 && prop == 78 ) return new byte[] { 0, Medium, 0, 0, 0, HardwareType };
      if( obj == 3 && prop == 5 ) return new byte[] { LoadState };
      throw new COMException( "Property " + obj + "/" + prop + " not present", unchecked( (int)0x80004005 ) );
    }

    /// <summary>The load control: 1 stop, 2 start at a 24-bit address, 3 data (sequence, 8 bytes), 4 end.
    /// A load is refused while the application runs.</summary>
    public void WriteLoadControl( byte[] t )
    {
      switch( t[0] )
      {
        case 0x01: Stopped = true; break;
        case 0x02:
          if( !Stopped ) throw new COMException( "Application is running", unchecked( (int)0x80004005 ) );
          loadAddress = (uint)( ( t[1] << 16 ) | ( t[2] << 8 ) | t[3] ); break;
        case 0x03:
          uint address = loadAddress + (uint)t[1] * 8;
          byte[] data = new byte[8];
          Array.Copy( t, 2, data, 0, 8 );
          for( uint i = 0; i < 8; i++ ) Memory[address + i] = data[i];
          Writes.Add( new KeyValuePair<uint, byte[]>( address, data ) );
          break;
        case 0x04: break;
        default: throw new COMException( "Unknown load control " + t[0], unchecked( (int)0x80004005 ) );
      }
    }
  }

  /// <summary>Device management on the simulated bus: it talks to the BusDevice at the address set by SetAccess.</summary>
  public class DeviceManagementClass : IDeviceManagement, IDeviceManagementInit
  {
    ushort address;
    IHawkUICallback callback;
    BusDevice device;

    public void SetAccess( DEVICE_ACCESS access, uint flags ) { address = access.wIndividualAddr; }
    public void SetCallback( IHawkUICallback callback ) { this.callback = callback; }

    string AddressText { get { return ( address >> 12 ) + "." + ( ( address >> 8 ) & 0x0F ) + "." + ( address & 0xFF ); } }

    void Progress( string text ) { if( callback != null ) callback.OnProgress( 0, 0, 0, text ); }

    BusDevice Connected
    {
      get
      {
        if( device == null ) throw new COMException( "Not connected", unchecked( (int)0x80004005 ) );
        return device;
      }
    }

    public void Connect()
    {
      if( !BusDevice.Bus.TryGetValue( address, out device ) )
        throw new COMException( "No device at " + AddressText, unchecked( (int)0x80004005 ) );
      Progress( "Connected to " + AddressText );
    }

    public void Disconnect() { Connected.Disconnects++; device = null; Progress( "Disconnected from " + AddressText ); }

    public void Restart() { Connected.Restarts++; Connected.Stopped = false; Progress( "Restarted " + AddressText ); }

    public void GetDeviceDescriptor( ref Guid riid, out IntPtr ppv )
    {
      if( riid != typeof( IDeviceDescriptor ).GUID ) throw new COMException( "No such interface", unchecked( (int)0x80004002 ) );
      ppv = Marshal.GetIUnknownForObject( Connected );
    }

    public unsafe void ReadProp( byte bObjectIndex, byte bPropertyID, int nElementIndex, ushort wNumElements, ushort wStartElement, uint dwFlags, out byte pData )
    {
      byte[] value = Connected.ReadProp( bObjectIndex, bPropertyID );
      pData = 0;
      fixed( byte* p = &pData )
        for( int i = 0; i < Math.Min( value.Length, (int)dwFlags ); i++ ) p[i] = value[i];
    }

    public unsafe void WriteProp( byte bObjectIndex, byte bPropertyID, int nElementIndex, ushort wNumElements, ushort wStartElement, uint dwFlags, ref byte pData, ref byte pAbortCode, WRITE_OPTIONS options )
    {
      if( bObjectIndex != 5 || bPropertyID != 205 )
        throw new COMException( "Property " + bObjectIndex + "/" + bPropertyID + " is not writable", unchecked( (int)0x80004005 ) );
      byte[] telegram = new byte[dwFlags];
      fixed( byte* p = &pData )
        for( int i = 0; i < dwFlags; i++ ) telegram[i] = p[i];
      Connected.WriteLoadControl( telegram );
    }
  }
}
