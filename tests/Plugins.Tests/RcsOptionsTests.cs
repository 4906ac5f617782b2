/*
 * Checks how the RCS plug-in's options file, the language in ETS_LCID and files placed beside the
 * plug-in change what the dialog offers and does. Each test instance saves the options file's
 * bytes when it is built and clears the shared log. Dispose puts the file back, or deletes it if
 * there was none, deletes every path registered through Beside and clears both environment
 * variables, so tests can write options freely. Options builds the file from Name=value pairs, and
 * Rcs loads RCS.xml with some parameter values overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using EIBA.Interop.EtecDOM;
using EIBA.Interop.EtecFwk;
using Xunit;
using ZALNOVIO.RCSPlugin0;

namespace Plugins.Tests
{
  /// <summary>
  /// The RCS options file (RCSPlugin0.conf) and what it switches: context help, Help and Standard buttons,
  /// CreateHelp, database count and check, text dump, plug-in init from the texts file.
  /// </summary>
  public class RcsOptionsTests : IDisposable
  {
    /// <summary>
    /// The path is static, so every instance and every helper uses the same file beside the
    /// plug-in.
    /// </summary>
    static readonly string Conf = Path.Combine( Ui.Folder, "RCSPlugin0.conf" );
    /// <summary>
    /// The field initializer runs before any test body, so this holds the file as it was before the
    /// test wrote to it.
    /// </summary>
    readonly byte[] savedConf = File.Exists( Conf ) ? File.ReadAllBytes( Conf ) : null;
    /// <summary>
    /// These paths are deleted in Dispose. Beside adds a path even when it writes nothing, so files
    /// the plug-in creates are removed as well.
    /// </summary>
    readonly List<string> made = new List<string>();

    /// <summary>
    /// The lock guards the shared log list, and clearing it means log assertions see only this
    /// test's entries.
    /// </summary>
    public RcsOptionsTests() { lock( LogSourceClass.Entries ) LogSourceClass.Entries.Clear(); }

    public void Dispose()
    {
      // The exact saved bytes are written back; a file that did not exist before is removed.
      if( savedConf == null ) File.Delete( Conf ); else File.WriteAllBytes( Conf, savedConf );
      foreach( string f in made ) File.Delete( f );
      Environment.SetEnvironmentVariable( "ETS_LCID", null );
      Environment.SetEnvironmentVariable( "MONO_HELP_VIEWER", null );
    }

    /// <summary>Writes the options file with the given "Name=value" entries.</summary>
    static void Options( params string[] entries )
    {
      // Each entry becomes an element named by the part before '=', with the part after it as the
      // id attribute: "HelpIndex=True" gives <HelpIndex id="True" />. Every entry must contain
      // '='.
      File.WriteAllText( Conf, "<Option>" + string.Concat( entries.Select( e => "<" + e.Split( '=' )[0] + " id=\"" + e.Split( '=' )[1] + "\" />" ) ) + "</Option>" );
    }

    /// <summary>A file beside the plug-in (written when text is given) that the test removes afterwards.</summary>
    string Beside( string name, string text = null )
    {
      string path = Path.Combine( Ui.Folder, name );
      // The path is registered before anything is written, so it is removed even if the write or
      // the test fails.
      made.Add( path );
      // With no text, nothing is written; the path is only registered so that a file the plug-in
      // produces there is cleaned up.
      if( text != null ) File.WriteAllText( path, text );
      return path;
    }

    static Device Rcs( params string[] keyValues )
    {
      Device device = Ui.LoadDevice( "RCS.xml" );
      // Each "Key=value" sets that parameter's value to the string after '='.
      foreach( string kv in keyValues )
        Ui.Parameter( device, kv.Split( '=' )[0] ).Value = kv.Split( '=' )[1];
      return device;
    }

    static TreeNode Node( Form dialog, string text )
    {
      // Only the root's direct children are searched, and they are matched by their ending,
      // because ShowParamIDs puts numbers in front of the name.
      return Ui.Find<TreeView>( dialog, "treeViewParameter" ).Nodes[0].Nodes.Cast<TreeNode>().First( n => n.Text.EndsWith( text ) );
    }

    static string HelpText( Form dialog ) { return Ui.Find<RichTextBox>( dialog, "richTextBoxHelp" ).Text.Trim(); }

    // ---------------------------------------------------------------- options file

    [Fact]
    public void FirstStartWritesTheOptionsFileWithTheDefaults()
    {
      // Deleting the file makes this run a first start; Dispose restores the file afterwards.
      File.Delete( Conf );
      Ui.Run( () => new LkUiPlugInAdapter(), Rcs(), dialog => Ui.Close( dialog, "buttonCancel" ) );
      // Each element's name and id attribute, in file order, must match this list exactly.
      Assert.Equal( "HelpIndex=False ShowCreateHelpButton=False DefaultHelpLanguageLCID=1031 HelpIdNestingLevel=3 CountDatabase=False "
        + "CheckDatabase=False MakeXmlDump=False BaseName=TSRTRPlugin.dll ShowParamIDs=False",
        string.Join( " ", XDocument.Load( Conf ).Root.Elements().Select( e => e.Name + "=" + e.Attribute( "id" ).Value ) ) );
    }

    [Fact]
    public void OptionsFileShowsIdsBeforeNamesAndTheCreateHelpAndStandardButtons()
    {
      Options( "ShowParamIDs=True", "ShowCreateHelpButton=True" );
      Device device = Rcs();
      string node = null, row = null;
      bool buttons = false;
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        TreeNode texts = Node( dialog, "Texts" );
        node = texts.Text;
        // Selecting the node builds its rows, and their labels are searched next.
        Ui.Find<TreeView>( dialog, "treeViewParameter" ).SelectedNode = texts;
        row = Ui.AllControls( dialog ).OfType<Label>().First( l => l.Text.EndsWith( "Line 1" ) ).Text;
        // Both buttons must be visible.
        buttons = Ui.Find<Button>( dialog, "BtnCreateHelp" ).Visible && Ui.Find<Button>( dialog, "buttonStandard" ).Visible;
        Ui.Close( dialog, "buttonCancel" );
      } );
      // With ShowParamIDs, both the node label and the row label start with a fixed number and the
      // parameter's UniqueNumber, followed by the name.
      Assert.Equal( "150 " + Ui.Parameter( device, "P-Texts" ).Parameter.UniqueNumber + " Texts", node );
      Assert.Equal( "151 " + Ui.Parameter( device, "P-151" ).Parameter.UniqueNumber + " Line 1", row );
      Assert.True( buttons );
    }

    [Fact]
    public void MalformedOptionsFileBringsUpTheMessageAndTheDialogStillOpens()
    {
      // "maybe" is not a boolean, so reading the options fails.
      Options( "HelpIndex=maybe" );
      bool opened = false;
      Ui.Run( () => new LkUiPlugInAdapter(), Rcs(), dialog => { opened = true; Ui.Close( dialog, "buttonCancel" ); } );
      // Exactly one message is shown, and it starts with the file's path and a colon.
      Assert.StartsWith( Conf + ": ", Assert.Single( Ui.Messages ) );
      Assert.True( opened );
    }

    // ---------------------------------------------------------------- context help

    [Theory]
    [InlineData( "1031" )]
    [InlineData( "1033" )]   // no help file for 1033: the default language's is used
    public void ClickingARowShowsItsSectionOfTheHelpFile( string lcid )
    {
      // ETS_LCID selects the help language, and Dispose clears it.
      Environment.SetEnvironmentVariable( "ETS_LCID", lcid );
      string help = null;
      Ui.Run( () => new LkUiPlugInAdapter(), Rcs(), dialog =>
      {
        Ui.Find<TreeView>( dialog, "treeViewParameter" ).SelectedNode = Node( dialog, "Texts" );
        // This test brings up the help by clicking the row's label.
        Ui.Raise( Ui.AllControls( dialog ).OfType<Label>().First( l => l.Text == "Line 1" ), "OnClick" );
        help = HelpText( dialog );
        Ui.Close( dialog, "buttonCancel" );
      } );
      // Both rows expect the German text, because 1033 falls back to the default language's file.
      Assert.Equal( "Text der ersten Zeile.", help );
    }

    [Fact]
    public void EnteringAValueShowsTheSectionOfTheOptionsHelpFileAtTheirDepthWithItsId()
    {
      // With this base name and language, the help file read is RcsHelpTest_1036.rtf, and its ids
      // go two levels deep below the display order.
      Options( "BaseName=RcsHelpTest.dll", "DefaultHelpLanguageLCID=1036", "HelpIdNestingLevel=2", "HelpIndex=True" );
      // The RTF holds two sections, each opened by a #id line with a path; the bare #id line ends
      // the first section.
      Beside( "RcsHelpTest_1036.rtf", "{\\rtf1\\ansi\n#id\\\\Root\\\\Texts\\\\151\\par\nZeile eins\\par\n#id\\par\n#id\\\\Root\\\\Texts\\\\152\\par\nInfo\\par\n}" );
      string help = null;
      Ui.Run( () => new LkUiPlugInAdapter(), Rcs(), dialog =>
      {
        Ui.Find<TreeView>( dialog, "treeViewParameter" ).SelectedNode = Node( dialog, "Texts" );
        Ui.Raise( Ui.AllControls( dialog ).OfType<TextBox>().First( t => t.Text == "Living room" ), "OnEnter" );
        help = HelpText( dialog );
        Ui.Close( dialog, "buttonCancel" );
      } );
      // The section is shown with its id line, without the leading #, and stops before the next
      // #id line.
      Assert.Equal( "id\\Root\\Texts\\151\nZeile eins", help );
    }

    // ---------------------------------------------------------------- buttons

    [Theory]
    [InlineData( "1031" )]
    [InlineData( "1033" )]   // no .chm for 1033: the default language's is used
    public void HelpButtonHandsTheHelpFileToTheHelpViewer( string lcid )
    {
      Environment.SetEnvironmentVariable( "ETS_LCID", lcid );
      // Only a 1031 .chm is written, so the 1033 run must fall back to it.
      string chm = Beside( "TSRTRPlugin_1031.chm", "" );
      // Mono's Help.ShowHelp starts the program MONO_HELP_VIEWER names with the file: this one writes it down.
      string viewer = Beside( "viewer.sh", "#!/bin/sh\necho \"$1\" > \"$0.out\"\n" ), seen = Beside( "viewer.sh.out" );
      // The script has to be executable before the help viewer can start it.
      System.Diagnostics.Process.Start( "chmod", "+x " + viewer ).WaitForExit();
      Environment.SetEnvironmentVariable( "MONO_HELP_VIEWER", viewer );
      Ui.Run( () => new LkUiPlugInAdapter(), Rcs(), dialog =>
      {
        // Help is pressed while the dialog stays open; Cancel then closes it.
        Ui.Close( dialog, "buttonHelp" );
        Ui.Close( dialog, "buttonCancel" );
      } );
      // The viewer runs as its own process, so the test polls up to 100 times, 50 ms apart (about
      // 5 s), until the output file exists and ends with the echoed newline.
      for( int i = 0; i < 100 && !( File.Exists( seen ) && File.ReadAllText( seen ).EndsWith( "\n" ) ); i++ )
        System.Threading.Thread.Sleep( 50 );
      // The path handed to the viewer must be the .chm written beside the plug-in.
      Assert.Equal( chm, File.ReadAllText( seen ).Trim() );
    }

    [Theory]
    [InlineData( DialogResult.Yes )]
    [InlineData( DialogResult.No )]
    public void StandardAfterTheWarningResetsEveryParameterAndBuildsTheTreeAgain( DialogResult answer )
    {
      Options( "ShowCreateHelpButton=True" );
      Device device = Rcs( "P-151=Kitchen", "P-104=99" );   // and P-121, P-123 differ from their defaults in the file
      bool rebuilt = false;
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        // The node is captured before Standard is pressed, so a different node object afterwards
        // shows that the tree was rebuilt.
        TreeNode before = Node( dialog, "Texts" );
        // The run's answer goes to the reset warning: Yes resets every parameter, and No leaves
        // all of them and the tree as they were.
        Ui.Close( dialog, "buttonStandard" );
        rebuilt = !ReferenceEquals( before, Node( dialog, "Texts" ) );
        Ui.Close( dialog, "buttonOK" );
      }, answer );
      Assert.Equal( "Reset device: All parameters go back to their defaults. Continue?", Assert.Single( Ui.Messages ) );
      // This lists the keys whose value differs from the default. Equals(object, object) compares
      // boxed numbers by value and accepts null.
      var changed = device.Parameters.Where( p => !Equals( p.Value, p.Parameter.DefaultValue ) ).Select( p => p._Key );
      Assert.Equal( answer == DialogResult.Yes ? new string[0] : new[] { "P-104", "P-121", "P-123", "P-151" }, changed.OrderBy( k => k ) );
      Assert.Equal( answer == DialogResult.Yes, rebuilt );
    }

    /// <summary>
    /// The names are built recursively from the topmost parent down to p.
    /// </summary>
    static IEnumerable<string> Names( IUIParameter p )
    {
      return p.ParentParameter == null ? new[] { p.Name } : Names( p.ParentParameter ).Concat( new[] { p.Name } );
    }

    [Fact]
    public void CreateHelpWritesOneIdLinePerParameterPathToTheChosenFile()
    {
      Options( "ShowCreateHelpButton=True" );
      Device device = Rcs();
      string template = Beside( "RcsHelpTemplate.txt" );
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        // The file dialog's answer is set up before the click, so the template path gets chosen.
        Ui.AnswerFileDialog( template );
        Ui.Close( dialog, "BtnCreateHelp" );
        Ui.Close( dialog, "buttonCancel" );
      } );
      // Each line is #id\ followed by at most three leading path names joined by backslashes, then
      // the display order; for the path Root, Texts and display order 151 that gives
      // #id\Root\Texts\151. Distinct merges parameters that share a line.
      var expected = device.Parameters.Select( p => "#id\\" + string.Join( "\\", Names( p.Parameter ).Take( 3 ) ) + "\\" + p.Parameter.DisplayOrder ).Distinct();
      // Both sides are sorted ordinally, so the order of writing does not matter, but duplicates
      // and missing lines do.
      Assert.Equal( expected.OrderBy( l => l, StringComparer.Ordinal ), File.ReadAllLines( template ).OrderBy( l => l, StringComparer.Ordinal ) );
    }

    // ---------------------------------------------------------------- database check, dump, plug-in init

    [Theory]
    [InlineData( true )]
    [InlineData( false )]
    public void CountAndCheckReportADeviceParameterTheDeviceLacksAndTheDialogStillOpens( bool lacking )
    {
      Options( "CountDatabase=True", "CheckDatabase=True" );
      Device device = Rcs();
      // The count is taken before the removal, so the message can be checked for both numbers.
      int all = device.Parameters.Count;
      // Removing P-141 leaves the device one parameter short of the database.
      if( lacking ) device.Parameters.Remove( Ui.Parameter( device, "P-141" ) );
      bool opened = false;
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog => { opened = true; Ui.Close( dialog, "buttonCancel" ); } );
      Assert.True( opened );
      // The mismatch message gives the database count and the device count, one lower; when
      // nothing is removed, no message appears.
      Assert.Equal( lacking ? new[] { "Error: Number of Database and Device Parameters is different\r\n\r\nCheck Your .vd4 file!\r\n\r\n"
        + "Database Parameters: " + all + "\r\n\r\nDevice Parameters: " + ( all - 1 ) } : new string[0], Ui.Messages );
      // The check logs the missing parameter with its number, path and name.
      Assert.Equal( lacking, LogSourceClass.Entries.Any( e => e.EndsWith( ": 141,Root\\Functions\\ChannelA\\ChannelDelay,ChannelDelay, nicht gefunden" ) ) );
    }

    /// <summary>
    /// This runs the dialog with MakeXmlDump on and returns the dump's path, which is registered so
    /// the file is deleted after the test.
    /// </summary>
    string Dump()
    {
      Options( "MakeXmlDump=True" );
      string dump = Beside( "RCSPlugin0.ValTexte" );
      Ui.Run( () => new LkUiPlugInAdapter(), Rcs(), dialog => Ui.Close( dialog, "buttonCancel" ) );
      return dump;
    }

    [Fact]
    public void MakeXmlDumpWritesTheTextDefaultsWithTheirPaths()
    {
      // The application's element in the dump holds one child per text default.
      XElement device = XDocument.Load( Dump() ).Root.Element( "App0x5A01_0x10" );
      Assert.Equal( new[] { "sRootTexts Root\\Texts\\Line1=Living room", "sRootTexts Root\\Texts\\Info=Press to switch" },
        device.Elements().Select( e => e.Name + " " + e.Attribute( "path" ).Value + "=" + e.Attribute( "value" ).Value ) );
    }

    [Theory]
    [InlineData( "1031" )]
    [InlineData( "1033" )]   // no texts file for 1033: the default language's is used
    public void PlugInInitWritesTheTextsFileIntoTheDeviceAndClearsTheSwitch( string lcid )
    {
      Environment.SetEnvironmentVariable( "ETS_LCID", lcid );
      // Setting P-39 to 1 turns plug-in init on.
      Device device = Rcs( "P-39=1" );
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog => Ui.Close( dialog, "buttonOK" ) );
      // Both runs get the German texts, because 1033 has no texts file and falls back.
      Assert.Equal( "Wohnzimmer", Ui.Parameter( device, "P-151" ).Value );
      Assert.Equal( "Zum Schalten drücken", Ui.Parameter( device, "P-152" ).Value );
      // After init, the switch is back at 0.
      Assert.Equal( 0, Ui.Parameter( device, "P-39" ).Value );
    }

    [Fact]
    public void ADumpEditedAndSavedAsTheTextsFileInitialisesThePlugIn()
    {
      // A dump with one value edited becomes the 1033 texts file.
      string texts = File.ReadAllText( Dump() ).Replace( "Living room", "Küche" );
      Beside( "TSRTRPlugin_Txt_1033.conf", texts );
      // The options file is rewritten as an empty Option element, so this run has no MakeXmlDump
      // entry.
      Options();
      Environment.SetEnvironmentVariable( "ETS_LCID", "1033" );
      Device device = Rcs( "P-39=1" );
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog => Ui.Close( dialog, "buttonOK" ) );
      Assert.Equal( "Küche", Ui.Parameter( device, "P-151" ).Value );
      // P-152 takes the dump's unedited English text, so every value in the file is written,
      // edited or not.
      Assert.Equal( "Press to switch", Ui.Parameter( device, "P-152" ).Value );
    }
  }
}
