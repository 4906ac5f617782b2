// Test helpers: run a plug-in the way the host does, and act on its modal windows while they are open.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Plugins.Tests
{
  public static class Ui
  {
    public static string Folder { get { return System.IO.Path.GetDirectoryName( typeof( Ui ).Assembly.Location ); } }

    public static Device LoadDevice( string name ) { return DeviceFile.Load( System.IO.Path.Combine( Folder, "devices", name ) ); }

    /// <summary>Runs body on its own STA thread, as the host's UI thread, and rethrows what it threw.</summary>
    public static void Sta( Action body )
    {
      Exception failure = null;
      Thread t = new Thread( () => { try { body(); } catch( Exception ex ) { failure = ex; } } );
      t.SetApartmentState( ApartmentState.STA );
      t.Start();
      if( !t.Join( TimeSpan.FromMinutes( 2 ) ) ) throw new TimeoutException( "the UI did not finish" );
      if( failure != null ) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( failure ).Throw();
    }

    /// <summary>
    /// Creates the adapter on the dialog's thread, hands it the device and shows the dialog as the host does; script runs once the
    /// dialog is shown and must close it. Message boxes are answered with answer; their texts are kept in
    /// Messages. Returns the COMException the adapter threw, or null for OK.
    /// </summary>
    public static Exception Run( Func<IDeviceParameterDialog> createAdapter, Device device, Action<Form> script, DialogResult answer = DialogResult.OK )
    {
      Exception result = null, failure = null;
      Messages.Clear();
      Sta( () =>
      {
        var boxes = new System.Windows.Forms.Timer { Interval = 30 };
        boxes.Tick += ( s, e ) => AnswerMessageBox( answer );
        boxes.Start();
        bool done = false;
        var steps = new System.Windows.Forms.Timer { Interval = 50 };
        steps.Tick += ( s, e ) =>
        {
          Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault( f => f.Visible && f.Modal && f.GetType().Name == "FormLkUiPlugInDialog" );
          if( dialog == null || done ) return;
          done = true;
          steps.Stop();
          try { script( dialog ); }
          catch( Exception ex ) { failure = ex; dialog.DialogResult = DialogResult.Abort; }
        };
        steps.Start();
        object theDevice = device;
        IDeviceParameterDialog adapter = createAdapter();
        adapter.SetObjects( 1, ref theDevice );
        var owner = new _RemotableHandle();
        try { adapter.ShowModal( ref owner ); }
        catch( System.Runtime.InteropServices.COMException ex ) { result = ex; }
        finally { boxes.Stop(); steps.Stop(); }
      } );
      if( failure != null ) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( failure ).Throw();
      return result;
    }

    /// <summary>Texts of the message boxes answered during the last Run ("caption: text").</summary>
    public static readonly List<string> Messages = new List<string>();

    static void AnswerMessageBox( DialogResult answer )
    {
      foreach( Form f in Application.OpenForms.Cast<Form>().ToList() )
      {
        if( !f.Visible || f.GetType().Name != "MessageBoxForm" ) continue;
        FieldInfo text = f.GetType().GetField( "msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance );
        Messages.Add( f.Text + ": " + ( text == null ? "" : text.GetValue( f ) ) );
        // Mono's message-box buttons carry no DialogResult: their text names the answer.
        Button button = AllControls( f ).OfType<Button>().FirstOrDefault( b => b.Text.Replace( "&", "" ) == answer.ToString() && b.Visible )
          ?? AllControls( f ).OfType<Button>().First( b => b.Visible );
        button.PerformClick();
      }
    }

    public static IEnumerable<Control> AllControls( Control parent )
    {
      foreach( Control c in parent.Controls )
      {
        yield return c;
        foreach( Control d in AllControls( c ) ) yield return d;
      }
    }

    public static T Find<T>( Form form, string name ) where T : Control { return (T)form.Controls.Find( name, true ).Single(); }

    /// <summary>A private field of the dialog.</summary>
    public static T Field<T>( object owner, string name )
    {
      return (T)owner.GetType().GetField( name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public ).GetValue( owner );
    }

    public static IDeviceParameter Parameter( Device device, string key ) { return (IDeviceParameter)device.Parameters.GetObject( key ); }

    /// <summary>Raises a control's event through its protected On... method, as a user's action would.</summary>
    public static void Raise( Control control, string handler )
    {
      typeof( Control ).GetMethod( handler, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( control, new object[] { EventArgs.Empty } );
    }

    public static void Close( Form dialog, string button ) { Find<Button>( dialog, button ).PerformClick(); }

    /// <summary>
    /// Once a file dialog opens, types fileName into its name box and accepts it. Mono's file view loads thumbnails
    /// on a thread that holds a lock while it waits for the UI thread, and accepting takes that lock: the thumbnails
    /// are stopped first, when the lock is free, and the dialog is accepted one tick later.
    /// </summary>
    public static void AnswerFileDialog( string fileName )
    {
      const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
      bool stopped = false;
      var timer = new System.Windows.Forms.Timer { Interval = 50 };
      timer.Tick += ( s, e ) =>
      {
        Form form = Application.OpenForms.Cast<Form>().FirstOrDefault( f => f.Visible && f.GetType().Name == "DialogForm" );
        if( form == null ) return;
        var dialog = (FileDialog)form.GetType().GetField( "owner", flags ).GetValue( form );
        object view = typeof( FileDialog ).GetField( "mwfFileView", flags ).GetValue( dialog );
        object thumbs = view.GetType().GetField( "thumbCreator", flags ).GetValue( view );
        object gate = thumbs == null ? null : thumbs.GetType().GetField( "lockobject", flags ).GetValue( thumbs );
        if( gate == null || !Monitor.TryEnter( gate ) ) return;
        thumbs.GetType().GetField( "stopped", flags ).SetValue( thumbs, true );
        Monitor.Exit( gate );
        if( !stopped ) { stopped = true; return; }
        timer.Stop();
        ( (ComboBox)typeof( FileDialog ).GetField( "fileNameComboBox", flags ).GetValue( dialog ) ).Text = fileName;
        ( (Button)typeof( FileDialog ).GetField( "openSaveButton", flags ).GetValue( dialog ) ).PerformClick();
      };
      timer.Start();
    }
  }
}
