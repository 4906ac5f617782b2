/*
 * Drives the RCS plug-in's parameter dialog and checks what each kind of control shows and what it
 * writes back into the device. OnPage loads RCS.xml unless it is given a prepared device, selects
 * a page, runs a script against the open dialog, closes the dialog with OK and asserts that the
 * run ended without an exception. The answer argument is the reply given to the dialog's message
 * boxes. Scripts copy control state into locals, which the assertions read after the dialog has
 * closed. Ui.Messages lists the message texts shown during the run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using Xunit;
using ZALNOVIO.RCSPlugin0;

namespace Plugins.Tests
{
  public class RcsEditTests
  {
    /// <summary>
    /// The assertions compare these texts with Ui.Messages word for word, so any change to the
    /// plug-in's wording fails every test that uses them.
    /// </summary>
    const string AssocQuestion = "Warning: This change invalidates group associations. Continue?";
    const string Invalid = "Warning: The value is not valid.";

    /// <summary>
    /// It is read before and after a script, and the difference is the number of beeps made in
    /// between.
    /// </summary>
    [DllImport( "libkernel32.so" )]
    static extern uint BeepCount();

    /// <summary>A number written the way the dialog's thread reads it.</summary>
    static string Local( double value ) { return value.ToString( CultureInfo.CurrentCulture ); }

    /// <summary>Opens the dialog, runs script on the page and closes it with OK.</summary>
    static Device OnPage( string page, Action<Form> script, Device device = null, DialogResult answer = DialogResult.OK )
    {
      // A test that has changed values, objects or types passes its own device here; otherwise
      // RCS.xml is loaded for this run.
      device = device ?? Ui.LoadDevice( "RCS.xml" );
      // Ui.Run returns the exception the plug-in ended with, so null means the OK close went
      // through. The answer goes to any question the script triggers.
      Assert.Null( Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        // The script runs only after its page is selected, so the controls it finds by row name
        // belong to that page.
        RcsPage.Select( dialog, page );
        script( dialog );
        // Closing with OK commits the edits, and the assertions then read the device rather than
        // the controls.
        Ui.Close( dialog, "buttonOK" );
      }, answer ) );
      return device;
    }

    [Fact]
    public void TheDropDownListsSortedValuesAndChoosingOneWritesItsRealValue()
    {
      object[] items = null;
      object selected = null;
      Device device = OnPage( "General", dialog =>
      {
        ComboBox mode = RcsPage.Control<ComboBox>( dialog, "Operating mode" );
        items = mode.Items.Cast<object>().ToArray();
        selected = mode.SelectedItem;
        // Frost protection is the fourth entry in the shown order, and the Yes answer lets its
        // value 3 reach P-103.
        mode.SelectedIndex = mode.Items.IndexOf( "Frost protection" );
      }, answer: DialogResult.Yes );
      // Entries stay in this order, and the initial selection is Comfort, the entry whose value 0
      // is the one the next test keeps.
      Assert.Equal( new object[] { "Comfort", "Standby", "Night", "Frost protection" }, items );
      Assert.Equal( "Comfort", selected );
      Assert.Equal( 3, Ui.Parameter( device, "P-103" ).Value );
      Assert.Equal( new[] { AssocQuestion }, Ui.Messages );   // its object O-1 has a group address
    }

    [Fact]
    public void NoToTheAssociationQuestionKeepsTheOldValue()
    {
      string shown = null;
      Device device = OnPage( "General", dialog =>
      {
        ComboBox mode = RcsPage.Control<ComboBox>( dialog, "Operating mode" );
        // Choosing Night raises the association question, and the No answer makes the box go back
        // to Comfort before SelectedItem is read.
        mode.SelectedIndex = mode.Items.IndexOf( "Night" );
        shown = (string)mode.SelectedItem;
      }, answer: DialogResult.No );
      Assert.Equal( new[] { AssocQuestion }, Ui.Messages );
      // P-103 still holds 0, Comfort's value.
      Assert.Equal( 0, Ui.Parameter( device, "P-103" ).Value );
      Assert.Equal( "Comfort", shown );
    }

    // A negative KNX 2-byte float is stored as a negative short: 0x87CE is -0.5.
    [Fact]
    public void NoToTheAssociationQuestionBringsANegativeFloatBack()
    {
      Device device = Ui.LoadDevice( "RCS.xml" );
      IDeviceParameter hysteresis = Ui.Parameter( device, "P-108" );
      // unchecked is needed because 0x87CE is above short.MaxValue; the cast keeps its 16 bits as
      // a negative short.
      hysteresis.Value = unchecked( (short)0x87CE );
      ( (UIParameter)hysteresis.Parameter ).Objects.Add( device.Program.Objects.First( o => o._Key == "O-1" ) );
      string shown = null, expected = null;
      // The previous line attaches O-1, which has a group address, to P-108, so leaving the
      // hysteresis box raises the association question, and this run answers No.
      OnPage( "General", dialog =>
      {
        TextBox box = RcsPage.Control<TextBox>( dialog, "Hysteresis (K)" );
        box.Text = Local( 1 );
        Ui.Raise( box, "OnLeave" );
        shown = box.Text;
        // This text is built inside the script so that it uses the same culture as the text the
        // dialog put back.
        expected = Local( -0.5 );
      }, device, DialogResult.No );
      Assert.Equal( new[] { AssocQuestion }, Ui.Messages );
      Assert.Equal( expected, shown );
      // The stored short is compared bit for bit with the one set before the dialog opened.
      Assert.Equal( unchecked( (short)0x87CE ), hysteresis.Value );
    }

    [Fact]
    public void ADependentSwitchResetsWhatItsRuleNowHidesAndRebuildsThePage()
    {
      string[] names = null;
      Device device = OnPage( "Functions", dialog =>
      {
        ComboBox extended = RcsPage.Control<ComboBox>( dialog, "Extended functions" );
        // Switching Extended functions to Off changes what its rule shows: P-123 goes back to its
        // default, and the row names are read from the rebuilt page.
        extended.SelectedIndex = extended.Items.IndexOf( "Off" );
        names = RcsPage.Names( dialog );
      } );
      Assert.Equal( 0, Ui.Parameter( device, "P-121" ).Value );
      Assert.Equal( 5, Ui.Parameter( device, "P-123" ).Value );   // was 7, its default is 5
      Assert.Equal( new[] { "Extended functions", "Basic delay (s)", "Level", "Up to level 2", "From level 2" }, names );
      Assert.Empty( Ui.Messages );   // Level's object O-2 has no group address
    }

    [Fact]
    public void ANumberIsASpinBoxWithinTheTypesLimits()
    {
      decimal[] limits = null;
      Device device = OnPage( "General", dialog =>
      {
        NumericUpDown delay = RcsPage.Control<NumericUpDown>( dialog, "Delay (s)" );
        limits = new[] { delay.Minimum, delay.Maximum, delay.Value };
        // 120 is the spin box's maximum, so the edge value must be accepted and written unchanged.
        delay.Value = 120;
        Ui.Raise( delay, "OnLeave" );
      } );
      // The limits and the initial value are read before the change: minimum 1, maximum 120 and
      // value 10.
      Assert.Equal( new decimal[] { 1, 120, 10 }, limits );
      Assert.Equal( 120, Ui.Parameter( device, "P-104" ).Value );
    }

    // Type_Prozent_0...255 shows 0..100 and stores 0..255; the sample stores 128, shown as 50, and a parameter
    // without a stored value shows 0.
    [Theory]
    [InlineData( 0, 0, false )]
    [InlineData( 1, 3, false )]
    [InlineData( 100, 255, false )]
    [InlineData( 40, 102, true )]
    public void APercentSpinBoxShowsPercentAndStores0To255( int percent, int stored, bool empty )
    {
      decimal[] limits = null;
      Device device = Ui.LoadDevice( "RCS.xml" );
      // Rows marked empty clear P-105 with DBNull before the dialog opens.
      if( empty ) Ui.Parameter( device, "P-105" ).Value = DBNull.Value;
      OnPage( "General", dialog =>
      {
        NumericUpDown brightness = RcsPage.Control<NumericUpDown>( dialog, "Brightness (%)" );
        limits = new[] { brightness.Minimum, brightness.Maximum, brightness.Value };
        // The data rows follow percent × 2.55, rounded to the nearest whole number: 1 gives 2.55,
        // stored as 3; 40 gives 102; 100 gives 255.
        brightness.Value = percent;
        Ui.Raise( brightness, "OnLeave" );
      }, device );
      Assert.Equal( new decimal[] { 0, 100, empty ? 0 : 50 }, limits );
      Assert.Equal( stored, Ui.Parameter( device, "P-105" ).Value );
    }

    [Fact]
    public void ATextIsWrittenWhenTheBoxIsLeft()
    {
      Device device = Ui.LoadDevice( "RCS.xml" );
      object typed = null;
      OnPage( "Texts", dialog =>
      {
        TextBox line = RcsPage.Control<TextBox>( dialog, "Line 1" );
        line.Text = "Kitchen";
        // This is read after the text has changed but before Leave, so it shows that the value is
        // written only when the box is left.
        typed = Ui.Parameter( device, "P-151" ).Value;
        Ui.Raise( line, "OnLeave" );
      }, device );
      Assert.Equal( "Living room", typed );
      Assert.Equal( "Kitchen", Ui.Parameter( device, "P-151" ).Value );
    }

    // Type_Text0_Display's description gives 60 pixels: what does not fit is cut off with a beep.
    [Fact]
    public void TypingPastThePixelWidthRemovesTheLastCharacterAndBeeps()
    {
      string shown = null;
      uint beeps = BeepCount();
      Device device = OnPage( "General", dialog =>
      {
        TextBox text = RcsPage.Control<TextBox>( dialog, "Display text" );
        // Characters are appended one at a time, so each character that no longer fits is refused
        // as it is typed.
        foreach( char c in " room" ) text.Text += c;
        shown = text.Text;
        Ui.Raise( text, "OnLeave" );
      } );
      Assert.StartsWith( "Living", shown );
      Assert.True( shown.Length < "Living room".Length );
      // Each refused character costs exactly one beep, so the beep count equals how far the shown
      // text falls short of "Living room".
      Assert.Equal( "Living room".Length - shown.Length, (int)( BeepCount() - beeps ) );
      Assert.Equal( shown, Ui.Parameter( device, "P-106" ).Value );
    }

    [Fact]
    public void FloatsShowAsDecimalsAndStoreTheirEncodings()
    {
      string[] shown = null;
      Device device = OnPage( "General", dialog =>
      {
        TextBox setpoint = RcsPage.Control<TextBox>( dialog, "Setpoint (°C)" ), hysteresis = RcsPage.Control<TextBox>( dialog, "Hysteresis (K)" );
        // The expected texts are made in the script, in the dialog's culture, and compared after
        // the dialog closes.
        shown = new[] { setpoint.Text, hysteresis.Text, Local( 21.5 ), Local( 0.5 ) };
        setpoint.Text = Local( 22.5 );
        Ui.Raise( setpoint, "OnLeave" );
        hysteresis.Text = Local( 1.5 );
        Ui.Raise( hysteresis, "OnLeave" );
      } );
      Assert.Equal( shown[2], shown[0] );
      Assert.Equal( shown[3], shown[1] );
      Assert.Equal( 0x41B40000, Ui.Parameter( device, "P-107" ).Value );      // 22.5f as Int32 bits
      Assert.Equal( (short)150, Ui.Parameter( device, "P-108" ).Value );      // KNX 2-byte float: 150 * 0.01 * 2^0
      // No message appears, since 22.5 and 1.5 both lie inside the types' ranges.
      Assert.Empty( Ui.Messages );
    }

    // Ranges: Setpoint {0}{100} (as Int32 bits of floats), Hysteresis {0}{20}.
    [Theory]
    [InlineData( "Setpoint (°C)", "P-107", "100.01", "21.5", 1101791232 )]
    [InlineData( "Setpoint (°C)", "P-107", "abc", "21.5", 1101791232 )]
    [InlineData( "Hysteresis (K)", "P-108", "-0.01", "0.5", 50 )]
    [InlineData( "Hysteresis (K)", "P-108", "x", "0.5", 50 )]
    public void AFloatOutsideItsRangeOrNoNumberBringsTheMessageAndTheOldValueBack( string name, string key, string typed, string old, int stored )
    {
      string shown = null, expected = null;
      Device device = OnPage( "General", dialog =>
      {
        TextBox box = RcsPage.Control<TextBox>( dialog, name );
        double number;
        // Inputs that parse are rewritten in the current culture, so that only their range is
        // wrong; "abc" and "x" are typed as they are, so that parsing fails.
        box.Text = double.TryParse( typed, NumberStyles.Float, CultureInfo.InvariantCulture, out number ) ? Local( number ) : typed;
        Ui.Raise( box, "OnLeave" );
        shown = box.Text;
        expected = Local( double.Parse( old, CultureInfo.InvariantCulture ) );
      } );
      // An out-of-range number and a non-number give the same message. The stored value stays the
      // old encoding: 1101791232 pairs with 21.5 and 50 with 0.5, which is 50 hundredths.
      Assert.Equal( new[] { Invalid }, Ui.Messages );
      Assert.Equal( expected, shown );
      Assert.Equal( stored, Convert.ToInt32( Ui.Parameter( device, key ).Value ) );
    }

    // The encodings at their edges, with the types' ranges widened: LFloat keeps the float's bits (a negative
    // float gives a negative Int32); EIS5 has a sign bit, a 4-bit exponent and an 11-bit mantissa in hundredths.
    // A description without limits leaves the whole float range, after a message.
    [Theory]
    [InlineData( "Setpoint (°C)", "P-107", "", "-50", unchecked( (int)0xC2480000 ) )]
    [InlineData( "Setpoint (°C)", "P-107", "{-1035468800}{1120403456}", "100", 0x42C80000 )]
    [InlineData( "Setpoint (°C)", "P-107", "{-1035468800}{1120403456}", "-50", unchecked( (int)0xC2480000 ) )]
    [InlineData( "Hysteresis (K)", "P-108", "{-671088.64}{670760.96}", "20.47", 0x07FF )]
    [InlineData( "Hysteresis (K)", "P-108", "{-671088.64}{670760.96}", "20.48", 0x0C00 )]
    [InlineData( "Hysteresis (K)", "P-108", "{-671088.64}{670760.96}", "-0.01", unchecked( (short)0x87FF ) )]
    [InlineData( "Hysteresis (K)", "P-108", "{-671088.64}{670760.96}", "-20.48", unchecked( (short)0x8000 ) )]
    public void FloatEncodingsAtTheirEdges( string name, string key, string range, string typed, int stored )
    {
      // The type's Description holds the limits as {min}{max}, and setting it before the dialog
      // opens widens or removes them for this run. The Setpoint limits are the Int32 bits of -50
      // and 100, the values the rows type.
      Device device = Ui.LoadDevice( "RCS.xml" );
      ( (ParameterTypeData)( (IDeviceParameter)device.Parameters.GetObject( key ) ).Parameter.ParameterType ).Description = range;
      OnPage( "General", dialog =>
      {
        TextBox box = RcsPage.Control<TextBox>( dialog, name );
        box.Text = Local( double.Parse( typed, CultureInfo.InvariantCulture ) );
        Ui.Raise( box, "OnLeave" );
      }, device );
      // Worked EIS5 cases: 20.47 is 2047 hundredths and fits the 11-bit mantissa with exponent 0,
      // giving 0x07FF. For 20.48, 2048 does not fit, so exponent 1 with mantissa 1024 gives
      // 0x0C00. -0.01 is -1, a two's-complement mantissa 0x7FF with the sign bit, giving 0x87FF.
      Assert.Equal( range == "" ? new[] { "Warning: Error determining Min/Max Values!\r\n\r\nInvalid Min/Max String" } : new string[0], Ui.Messages );
      // Convert.ToInt32 lets short and int stores be compared alike. With the empty range, the
      // message is shown and -50 is still stored.
      Assert.Equal( stored, Convert.ToInt32( Ui.Parameter( device, key ).Value ) );
    }

    [Fact]
    public void AReadOnlyParameterCannotBeChanged()
    {
      bool enabled = true;
      // Only the Enabled state is read, and the dialog is closed with OK without any change.
      OnPage( "General", dialog => enabled = RcsPage.Control<NumericUpDown>( dialog, "Firmware level" ).Enabled );
      Assert.False( enabled );
    }
  }
}
