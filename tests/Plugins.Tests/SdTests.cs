/*
 * Provides the SD plug-in's test helpers and the tests of its dialog, adapter and options. Sd
 * wraps Ui.Run with the SD adapter, walks the parameter tree, pairs row labels with value controls
 * and calls private handlers by reflection. It also writes files beside the plug-in for the length
 * of one block and restores them afterwards. SdTests checks the tree and buttons, cancel, the
 * adapter's argument checks, each control kind and how it stores values, text dumps, plug-in init,
 * the database check and warnings about bad settings flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using Xunit;
using ZALNOVIO.SDPlugin1;

namespace Plugins.Tests
{
  /// <summary>Helpers for the SD plug-in's tests: runs, pages, rows, handlers and files beside the plug-in.</summary>
  public static class Sd
  {
    /// <summary>
    /// This returns the exception the run ended with, or null; the answer goes to any message box
    /// shown.
    /// </summary>
    public static Exception Run( Device device, Action<Form> script, DialogResult answer = DialogResult.OK )
    {
      return Ui.Run( () => new LkUiPlugInAdapter(), device, script, answer );
    }

    /// <summary>Selects the tree node reached by these texts below the root, expanding on the way.</summary>
    public static TreeNode Select( Form dialog, params string[] path )
    {
      TreeView tree = Ui.Find<TreeView>( dialog, "treeViewParameter" );
      // The walk starts at the root, and each text picks a child, expanding each level before it
      // is searched.
      TreeNode node = tree.Nodes[0];
      foreach( string text in path )
      {
        node.Expand();
        // First throws if no child has the text, so a wrong step fails the test at that point.
        node = node.Nodes.Cast<TreeNode>().First( n => n.Text == text );
      }
      tree.SelectedNode = node;
      return node;
    }

    /// <summary>The shown rows of the selected page: name label text and value control.</summary>
    public static Dictionary<string, Control> Rows( Form dialog )
    {
      // Labels and value controls are paired by position, so both panels must hold their controls
      // in the same order.
      Control names = Ui.Find<Panel>( dialog, "panelNames" ), values = Ui.Find<Panel>( dialog, "panelValues" );
      var rows = new Dictionary<string, Control>();
      // When a label repeats, the last control wins. If values holds fewer controls than names,
      // the index throws.
      for( int i = 0; i < names.Controls.Count; i++ ) rows[names.Controls[i].Text] = values.Controls[i];
      return rows;
    }

    /// <summary>Calls the dialog's private handler as the control's event would.</summary>
    public static void Handle( Form dialog, string handler, Control sender )
    {
      // This looks up a non-public instance method by name and calls it with the sender and
      // EventArgs.Empty. With a wrong name, GetMethod returns null and the call throws a
      // NullReferenceException.
      dialog.GetType().GetMethod( handler, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( dialog, new object[] { sender, EventArgs.Empty } );
    }

    /// <summary>
    /// Every '.' is replaced by the culture's decimal separator, so "21.5" becomes "21,5" in a
    /// culture that uses a comma.
    /// </summary>
    public static string Local( string number ) { return number.Replace( ".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator ); }

    /// <summary>Writes files beside the plug-in (name, text; null deletes) for body, then puts back what was there.</summary>
    public static void WithFiles( Action body, params string[] nameAndText )
    {
      // This holds each path's bytes from before the write, or null when the file did not exist.
      var saved = new Dictionary<string, byte[]>();
      try
      {
        // Arguments come in (name, text) pairs, and a null text means the file is deleted for the
        // run.
        for( int i = 0; i < nameAndText.Length; i += 2 )
        {
          string path = Path.Combine( Ui.Folder, nameAndText[i] );
          saved[path] = File.Exists( path ) ? File.ReadAllBytes( path ) : null;
          if( nameAndText[i + 1] == null ) File.Delete( path ); else File.WriteAllText( path, nameAndText[i + 1] );
        }
        body();
      }
      finally
      {
        // The finally block runs even when body throws: it deletes files that did not exist before
        // and writes back the saved bytes of the rest.
        foreach( var file in saved )
          if( file.Value == null ) File.Delete( file.Key ); else File.WriteAllBytes( file.Key, file.Value );
      }
    }

    public static string Conf( string options )
    {
      // The given option elements are placed before a fixed BaseName of SDPlugin1.dll.
      return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Option>" + options + "<BaseName id=\"SDPlugin1.dll\" /></Option>";
    }
  }

  public class SdTests
  {
    [DllImport( "libkernel32.so" )]
    static extern uint BeepCount();

    [Fact]
    public void OpenShowsTheTreeAndTheSettingsAndOkReturns()
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      string[] pages = null;
      string root = null, ok = null, cancel = null, noParameters = null;
      int width = 0;
      Exception result = Sd.Run( device, dialog =>
      {
        TreeView tree = Ui.Find<TreeView>( dialog, "treeViewParameter" );
        root = tree.Nodes[0].Text;
        pages = tree.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ).ToArray();
        // Ui.Field reads the dialog's private settings object to check the window width.
        width = Ui.Field<LkUiPluginParameter>( dialog, "lkUiPluginParameter" ).nWindowWidth;
        ok = Ui.Find<Button>( dialog, "buttonOK" ).Text;
        cancel = Ui.Find<Button>( dialog, "buttonCancel" ).Text;
        Label label = Ui.Find<Label>( dialog, "labelNoParameter" );
        noParameters = label.Visible ? label.Text : null;
        Ui.Close( dialog, "buttonOK" );
      } );
      // A null result means OK ended the run without an exception.
      Assert.Null( result );
      Assert.Equal( "1.1.30 Sensor display SD", root );
      Assert.Equal( new[] { "Allgemein", "Funktionen", "Räume", "Gewerke", "Kanäle 1-8", "Leere Seite" }, pages );
      Assert.Equal( 860, width );
      Assert.Equal( "Übernehmen", ok );
      Assert.Equal( "Verwerfen", cancel );
      // The label's text counts only when it is visible; otherwise noParameters stays null and
      // this assertion fails.
      Assert.Equal( "Diese Seite hat keine Parameter.", noParameters );
    }

    [Fact]
    public void CancelGivesEAbort()
    {
      // Cancel ends the run with a COMException carrying 0x80004004, the COM E_ABORT code.
      COMException ex = Assert.IsType<COMException>( Sd.Run( Ui.LoadDevice( "SD.xml" ), dialog => Ui.Close( dialog, "buttonCancel" ) ) );
      Assert.Equal( "Plugin canceled by User", ex.Message );
      Assert.Equal( unchecked( (int)0x80004004 ), ex.ErrorCode );
    }

    [Fact]
    public void TheAdapterRefusesBadHostCalls()
    {
      object device = Ui.LoadDevice( "SD.xml" ), notADevice = "device";
      var owner = new _RemotableHandle();
      // A count other than 1 and an object that is not a Device both give ArgumentException;
      // ShowModal on an adapter that was given no objects gives InvalidOperationException.
      Assert.Throws<ArgumentException>( () => new LkUiPlugInAdapter().SetObjects( 2, ref device ) );
      Assert.Throws<ArgumentException>( () => new LkUiPlugInAdapter().SetObjects( 1, ref notADevice ) );
      Assert.Throws<InvalidOperationException>( () => new LkUiPlugInAdapter().ShowModal( ref owner ) );
    }

    [Fact]
    public void CreateLineMakesTheControlOfEachKind()
    {
      Dictionary<string, string> kinds = null;
      string percent = null, lfloat = null, sfloat = null, expected = null;
      bool readOnly = false;
      Sd.Run( Ui.LoadDevice( "SD.xml" ), dialog =>
      {
        Sd.Select( dialog, "Allgemein" );
        var rows = Sd.Rows( dialog );
        // Each row label is mapped to its control's type name, and the dictionary comparison below
        // checks the full set.
        kinds = rows.ToDictionary( r => r.Key, r => r.Value.GetType().Name );
        percent = rows["Helligkeit (%)"].Text;
        lfloat = rows["Sollwert (°C)"].Text;
        sfloat = rows["Hysterese (K)"].Text;
        // The expected text is built in the script, so its culture matches the dialog's.
        expected = Sd.Local( "21.5" ) + " " + Sd.Local( "0.5" );
        readOnly = ( (NumericUpDown)rows["Firmwarestand"] ).ReadOnly;
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( new Dictionary<string, string>
      {
        { "Grundeinstellungen", "Label" }, { "Betriebsart", "ComboBox" }, { "Verzögerung (s)", "NumericUpDown" },
        { "Helligkeit (%)", "NumericUpDown" }, { "Anzeigezeile", "TextBox" }, { "Einheit", "TextBox" }, { "Statustext", "TextBox" },
        { "Sollwert (°C)", "TextBox" }, { "Hysterese (K)", "TextBox" }, { "Firmwarestand", "NumericUpDown" }, { "Gerätebild", "PictureBox" }
      }, kinds );
      // The percent row shows 50, not the raw stored value.
      Assert.Equal( "50", percent );
      Assert.Equal( expected, lfloat + " " + sfloat );
      Assert.True( readOnly );
    }

    [Theory]
    [InlineData( "Sollwert (°C)", "P-109", "22.5", 1102315520 )]
    [InlineData( "Hysterese (K)", "P-110", "1.5", 150 )]
    [InlineData( "Sollwert (°C)", "P-109", "150", 1101791232 )]
    [InlineData( "Hysterese (K)", "P-110", "abc", 50 )]
    public void FloatBoxesStoreTheEncodedValueOrRevertInvalidInput( string row, string key, string input, int stored )
    {
      // 22.5 stores its float bits, 1102315520, and 1.5 stores 150 hundredths. 150 is out of range
      // and abc is not a number, so both keep the old encodings, those of 21.5 and 0.5, and show a
      // message.
      Device device = Ui.LoadDevice( "SD.xml" );
      string shown = null, before = null;
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, "Allgemein" );
        TextBox box = (TextBox)Sd.Rows( dialog )[row];
        before = box.Text;
        // Sd.Local swaps the decimal point for the current separator; abc passes through
        // unchanged.
        box.Text = Sd.Local( input );
        Sd.Handle( dialog, "textBox_Leave", box );
        shown = box.Text;
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( stored, Convert.ToInt32( Ui.Parameter( device, key ).Value ) );
      // This mirrors the data rows: only 150 and abc are invalid.
      bool valid = input != "abc" && input != "150";
      Assert.Equal( valid ? new string[0] : new[] { "Achtung: Der Wert ist ungültig." }, Ui.Messages );
      // Invalid input puts back the text that was shown before.
      if( !valid ) Assert.Equal( before, shown );
    }

    [Fact]
    public void ALongFloatWithoutLimitsInItsTypeTakesANegativeValue()
    {
      // Emptying the type's Description removes its limits: the min/max warning appears, and after
      // it -5 is accepted.
      Device device = Ui.LoadDevice( "SD.xml" );
      ( (ParameterTypeData)Ui.Parameter( device, "P-109" ).Parameter.ParameterType ).Description = "";
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, "Allgemein" );
        TextBox box = (TextBox)Sd.Rows( dialog )["Sollwert (°C)"];
        box.Text = Sd.Local( "-5" );
        Sd.Handle( dialog, "textBox_Leave", box );
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( new[] { "Warning: Error determining Min/Max Values!\r\n\r\nInvalid Min/Max String" }, Ui.Messages );
      // -5 as float bits is 0xC0A00000, which is negative as an Int32.
      Assert.Equal( unchecked( (int)0xC0A00000 ), Convert.ToInt32( Ui.Parameter( device, "P-109" ).Value ) );
    }

    [Fact]
    public void TextBoxTrimsToItsPixelWidthBeepsAndStoresTheText()
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      const string input = "Ein viel zu langer Text für die Zeile";
      string shown = null;
      uint beeps = BeepCount();
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, "Allgemein" );
        TextBox box = (TextBox)Sd.Rows( dialog )["Anzeigezeile"];
        box.Text = input;
        // The whole text is set at once, and the Leave handler cuts it to the pixel width.
        Sd.Handle( dialog, "textBox_Leave", box );
        shown = box.Text;
        Ui.Close( dialog, "buttonOK" );
      } );
      // The shown text must be a non-empty proper prefix of the input, at least one beep must have
      // been made, and P-106 must hold exactly what is shown.
      Assert.StartsWith( shown, input );
      Assert.InRange( shown.Length, 1, input.Length - 1 );
      Assert.True( BeepCount() > beeps );
      Assert.Equal( shown, Ui.Parameter( device, "P-106" ).Value );
    }

    // A parameter without a stored value shows 0.
    [Theory]
    [InlineData( "Helligkeit (%)", "P-105", 100, 255, false )]
    [InlineData( "Verzögerung (s)", "P-104", 20, 20, false )]
    [InlineData( "Helligkeit (%)", "P-105", 40, 102, true )]
    public void NumericUpDownStoresItsValuePercentAsRaw( string row, string key, int input, int stored, bool empty )
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      // DBNull clears the stored value in the empty row.
      if( empty ) Ui.Parameter( device, key ).Value = DBNull.Value;
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, "Allgemein" );
        NumericUpDown box = (NumericUpDown)Sd.Rows( dialog )[row];
        // 40 percent stores 102 and 100 stores 255, which is percent × 2.55 rounded; the delay's
        // 20 is stored as it is.
        box.Value = input;
        // numericUpDown_Leave is the handler that writes the spin box's value.
        Sd.Handle( dialog, "numericUpDown_Leave", box );
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( stored, Convert.ToInt32( Ui.Parameter( device, key ).Value ) );
    }

    [Fact]
    public void ComboBoxStoresTheEnumValueAndResetsWhatItsRuleNoLongerShows()
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      string[] before = null, after = null;
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, "Funktionen" );
        // Row labels are read both before and after the change, because the rule swaps which delay
        // row is shown.
        before = Sd.Rows( dialog ).Keys.ToArray();
        ComboBox box = (ComboBox)Sd.Rows( dialog )["Erweiterte Funktionen"];
        // Setting SelectedItem alone applies the change; no Leave handler is called.
        box.SelectedItem = "Aus";
        after = Sd.Rows( dialog ).Keys.ToArray();
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Contains( "Erweiterte Verzögerung (s)", before );
      Assert.DoesNotContain( "Grundverzögerung (s)", before );
      Assert.Contains( "Grundverzögerung (s)", after );
      Assert.DoesNotContain( "Erweiterte Verzögerung (s)", after );
      // P-121 takes Aus's value 0, and P-123, now hidden, goes back to its default 5.
      Assert.Equal( 0, Convert.ToInt32( Ui.Parameter( device, "P-121" ).Value ) );
      Assert.Equal( 5, Convert.ToInt32( Ui.Parameter( device, "P-123" ).Value ) );
    }

    [Fact]
    public void ComboBoxAsksBeforeInvalidatingGroupAssociations()
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      string text = null;
      // The Yes answer accepts the association question, so Nacht is kept and stored as 2.
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, "Allgemein" );
        ComboBox box = (ComboBox)Sd.Rows( dialog )["Betriebsart"];
        box.SelectedItem = "Nacht";
        text = box.Text;
        Ui.Close( dialog, "buttonOK" );
      }, DialogResult.Yes );
      Assert.Equal( new[] { "Achtung: Diese Änderung löscht Gruppenzuordnungen. Fortfahren?" }, Ui.Messages );
      Assert.Equal( 2, Convert.ToInt32( Ui.Parameter( device, "P-103" ).Value ) );
      Assert.Equal( "Nacht", text );
    }

    [Fact]
    public void TheDumpWritesTheSdTextsBesideThePlugin()
    {
      string dump = null;
      Sd.WithFiles( () =>
      {
        // This runs inside WithFiles, with a conf that turns MakeXmlDump on and with the dump file
        // deleted first; both files are restored afterwards.
        Sd.Run( Ui.LoadDevice( "SD.xml" ), dialog => Ui.Close( dialog, "buttonOK" ) );
        dump = File.ReadAllText( Path.Combine( Ui.Folder, "SDPlugin1.ValTexte" ) );
      }, "SDPlugin1.conf", Sd.Conf( "<MakeXmlDump id=\"True\" />" ), "SDPlugin1.ValTexte", null );
      // The dump is compared as exact text: the XML declaration, CRLF line ends, two-space indents
      // and one element per text default.
      Assert.Equal( "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<SD>\r\n  <App0x5B02_0x12>\r\n"
        + "    <sRootAllgemein path=\"Root\\Allgemein\\Zeile\" value=\"Wohnen\" />\r\n"
        + "    <sRootAllgemein path=\"Root\\Allgemein\\Einheit\" value=\"°C\" />\r\n"
        + "  </App0x5B02_0x12>\r\n</SD>\r\n", dump );
    }

    [Theory]
    [InlineData( "", "Flur", 0 )]
    [InlineData( "<MakeXmlDump id=\"True\" />", "Wohnen", 1 )]
    public void PluginInitWritesTheSdTextsUnlessADumpIsMade( string options, string line, int flag )
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      // Setting P-39 to 1 asks for plug-in init.
      Ui.Parameter( device, "P-39" ).Value = 1;
      // The conf, an absent dump and a 1031 texts file are in place for this run only.
      Sd.WithFiles( () => Sd.Run( device, dialog => Ui.Close( dialog, "buttonOK" ) ),
        "SDPlugin1.conf", Sd.Conf( options ), "SDPlugin1.ValTexte", null,
        "SDPlugin1_Txt_1031.conf", "<SD><App0x5B02_0x12><sRootAllgemein path=\"Root\\Allgemein\\Zeile\" value=\"Flur\" /></App0x5B02_0x12></SD>" );
      // Without the dump option, init writes Flur from the texts file and clears P-39. With it,
      // P-106 keeps Wohnen and P-39 stays at 1.
      Assert.Equal( line, Ui.Parameter( device, "P-106" ).Value );
      Assert.Equal( flag, Convert.ToInt32( Ui.Parameter( device, "P-39" ).Value ) );
    }

    [Theory]
    [InlineData( false, 0 )]
    [InlineData( true, 1 )]
    public void TheDatabaseCheckReportsMissingDeviceParameters( bool remove, int messages )
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      if( remove ) device.Parameters.Remove( Ui.Parameter( device, "P-112" ) );
      // The log is cleared here, so the count below sees only this run's entries.
      EIBA.Interop.EtecFwk.LogSourceClass.Entries.Clear();
      Sd.WithFiles( () => Sd.Run( device, dialog => Ui.Close( dialog, "buttonOK" ) ),
        "SDPlugin1.conf", Sd.Conf( "<CountDatabase id=\"True\" /><CheckDatabase id=\"True\" />" ) );
      // Only the mismatch messages and the log lines for the missing service parameter are
      // counted, and each count is either 0 or 1.
      Assert.Equal( messages, Ui.Messages.Count( m => m.StartsWith( "Error: Number of Database and Device Parameters is different" ) ) );
      Assert.Equal( messages, EIBA.Interop.EtecFwk.LogSourceClass.Entries.Count( e => e.EndsWith( "Root\\Allgemein\\Service,Service, nicht gefunden" ) ) );
    }

    [Theory]
    [InlineData( "P-16", "Invalid Parameter Value for ResizeParaColumns, assuming true" )]
    [InlineData( "P-19", "Invalid Parameter Value for WindowSizable, assuming false" )]
    [InlineData( "P-20", "Invalid Parameter Value for TreeViewSizable, assuming true" )]
    [InlineData( "P-39", "Invalid Parameter Value for PlugInInit, assuming false" )]
    public void ReadDatabaseWarnsOfAnInvalidSettingsFlag( string key, string warning )
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      // 7 is not accepted for these flags, so reading the database gives one warning that names
      // the flag and the value it falls back to.
      Ui.Parameter( device, key ).Value = 7;
      Sd.Run( device, dialog => Ui.Close( dialog, "buttonOK" ) );
      Assert.Equal( new[] { "Reading Database: " + warning }, Ui.Messages );
    }
  }
}
