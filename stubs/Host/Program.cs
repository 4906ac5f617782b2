// Stand-in for the ETS host: it plays ETS for one plug-in. It loads the plug-in assembly and the device
// file named on its command line, creates the adapter (the public class implementing IDeviceParameterDialog),
// calls SetObjects(1, ref device) and ShowModal, and reports the result: OK followed by every device
// parameter's key and value, or the COMException's message and HRESULT.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using EIBA.Interop.EtecDOM;

namespace EtsHost
{
  public static class Program
  {
    [STAThread]
    public static int Main( string[] args )
    {
      if( args.Length != 2 )
      {
        Console.Error.WriteLine( "usage: EtsHost <plug-in assembly> <device file>" );
        return 1;
      }
      Device device = DeviceFile.Load( args[1] );
      IDeviceParameterDialog dialog = CreateAdapter( args[0] );
      try
      {
        object theDevice = device;
        dialog.SetObjects( 1, ref theDevice );
        _RemotableHandle owner = new _RemotableHandle();
        dialog.ShowModal( ref owner );
      }
      catch( COMException ex )
      {
        Console.WriteLine( ex.Message + " (HRESULT 0x" + ex.ErrorCode.ToString( "X8" ) + ")" );
        return 2;
      }
      Console.WriteLine( "OK" );
      foreach( IDeviceParameter p in device.Parameters )
        Console.WriteLine( p._Key + " = " + Convert.ToString( p.Value ) );
      return 0;
    }

    public static IDeviceParameterDialog CreateAdapter( string pluginPath )
    {
      // Like the host, resolve the plug-in's own dependencies from the plug-in's folder.
      string folder = System.IO.Path.GetDirectoryName( System.IO.Path.GetFullPath( pluginPath ) );
      AppDomain.CurrentDomain.AssemblyResolve += ( sender, e ) =>
      {
        string candidate = System.IO.Path.Combine( folder, new AssemblyName( e.Name ).Name + ".dll" );
        return System.IO.File.Exists( candidate ) ? Assembly.LoadFrom( candidate ) : null;
      };
      Assembly plugin = Assembly.LoadFrom( pluginPath );
      Type adapter = plugin.GetExportedTypes().First( t => t.IsClass && typeof( IDeviceParameterDialog ).IsAssignableFrom( t ) );
      return (IDeviceParameterDialog)Activator.CreateInstance( adapter );
    }
  }
}
