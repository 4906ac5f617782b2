using System;

using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

using System.Runtime.CompilerServices;
using TSBaseTypes;

namespace ZALNOVIO.SDPlugin1
{
  /// <summary>
  /// Plugin-Adapter für die Uebergabe des Device-Objektes an den Plugin-Dialog
  /// </summary>
  [ClassInterface( ClassInterfaceType.None ), Guid( "936CE6E8-9B59-4281-9831-8E565920E0EC" )]
  public class LkUiPlugInAdapter : EIBA.Interop.EtecDOM.IDeviceParameterDialog
  {
    private EIBA.Interop.EtecDOM.IDevice _theDevice = null;
    /// <summary>
    /// The flag is static, so it is shared by every adapter instance in the process.
    /// </summary>
    static private bool _pluginOpen = false;

    //============================================================================
    /// <summary>
    /// Constructor for the plugin adapter
    /// Setting the current thread settings to the settings of the ETS-3 UI
    /// </summary>
    public LkUiPlugInAdapter()
    {
      // The host's language value is used as a culture identifier. It is applied to the creating
      // thread and to Windows Forms, so formatting, resources and the keyboard layout follow the
      // host UI.
      System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo( (int)Ets3Helper.CurrentRunningEts3Language );

      System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
      System.Threading.Thread.CurrentThread.CurrentCulture = culture;
      System.Windows.Forms.Application.CurrentCulture = culture;
      System.Windows.Forms.InputLanguage.CurrentInputLanguage = System.Windows.Forms.InputLanguage.FromCulture( culture );
    }
    //============================================================================
    /// <summary>
    /// This object will be called by ETS3 to pass the device-Object (=_theDevice) to what we call... 
    /// </summary>
    public void SetObjects( uint cObjects, ref object theDevice )
    {
      try
      {
        // The host must pass exactly one object, and it must be an IDevice. Anything else is
        // rejected before a device is stored.
        if( cObjects != 1 )
          throw new System.ArgumentException( "cObjects must be exactly 1", "cObjects" );

        if( !( theDevice is EIBA.Interop.EtecDOM.IDevice ) )
          throw new System.ArgumentException( "the ppUnk object must implement IDevice ", "ppUnk" );

        _theDevice = theDevice as EIBA.Interop.EtecDOM.IDevice;
      }
      catch( Exception ex )
      {
        // After the debug report the exception is rethrown, so the host receives the failure as an
        // error result.
        Debug.Fail( ex.Message ); // Will only work while _not_ Debugging the plugin and runin in DEBUG mode, since COM creates a manual thread
        // this exception _sould_ not happ0en, so re-throw it for debugging info
        throw;
      }
    }
    //============================================================================
    /// <summary>
    /// Shows the Form-dialog
    /// </summary>
    public void ShowModal( ref EIBA.Interop.EtecDOM._RemotableHandle hWndOwner )
    {
      try
      {
        // Lock this function to prevent another plugin to be opened while this plugin is creating the modal dialog
        _pluginOpen = true;

        // SetObjects must have succeeded earlier on this same instance.
        if( null == _theDevice )
          throw new System.InvalidOperationException( "SetObjects() has not been called! This must be done by ETS 3 previous to this call" );

        FormLkUiPlugInDialog FormStartObject = null;
        {
          // Creation is retried once, and only for an ArithmeticException. A second one is
          // rethrown, and any other exception fails at once.
          bool TryAgain = false;
          try
          {
            FormStartObject = new FormLkUiPlugInDialog();
          }
          catch( ArithmeticException ex )
          {
            // try again
            TryAgain = true;
            Trace.WriteLine( ex.Message );
          }

          if( TryAgain )
          {
            try
            {
              FormStartObject = new FormLkUiPlugInDialog();
            }
            catch( ArithmeticException ex )
            {
              Trace.WriteLine( ex.Message );
              throw;
            }
          }
        }

        // Only OK returns normally. Cancel and every other result raise a COMException carrying
        // E_ABORT, and the two differ only in the message.
        DialogResult ret = FormStartObject.StartForThisDevice( _theDevice );

        int hResult = 0;
        // now map the return-values to something ETS3 does understand.
        switch( ret )
        {
          case DialogResult.Cancel:
            // Also map cancel to something explicit, else the dll will return S_OK to ETS.
            hResult = unchecked( (int)0x80004004 ); // E_ABORT
            throw new System.Runtime.InteropServices.COMException( "Plugin canceled by User", hResult );

          case DialogResult.OK:
            break;

          default:
            hResult = unchecked( (int)0x80004004 ); // E_ABORT
            throw new System.Runtime.InteropServices.COMException( "Plugin canceled by Error", hResult );
        }
      }
      catch( System.Runtime.InteropServices.COMException exc )
      {
        // It is rethrown unchanged, so the host sees the HRESULT set above.
        Trace.WriteLine( exc.Message );
        throw;
      }
      catch( Exception ex )
      { // Only catch Exception when able to log. Else, COMException must be catched
        // Other exceptions propagate as well, and COM interop turns them into an HRESULT for the
        // host.
        Debug.Fail( ex.Message ); // Will only work while _not_ Debugging the plugin and runin in DEBUG ETS
        // this exception _sould_ not happen, so re-throw it for debugging info
        throw;
      }
      finally
      {
        // This runs on every path, including cancel and failure, so the flag is always cleared
        // when this call ends.
        _pluginOpen = false;
        // finalizes any objects that might have been created (e.g. Excel.ApplicationClass) and can't be used in a threadsafe manner.
        // the things marked as finalizable will run on/in the current thread context
        GC.Collect();	// fist run, mark every finazalble work as finalizable so that the 1. finalizer pass (with GC.WaitForPendingFinalizers()) might process theses objects
        GC.WaitForPendingFinalizers();
        // second run, in case the first time there were still references messing up the first run
        GC.Collect();
      }
    }
    //============================================================================
  }
}
