/*
 * Checks the SD plug-in's room, trade and channel drop-downs, whose entries come from name
 * parameters stored in the device. Each test runs the dialog on SD.xml through Sd.Run, reaches
 * pages through Sd.Select and finds controls by row label through Sd.Rows. A typed name is
 * committed by calling the dialog's private textBox_Leave handler directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using Xunit;

namespace Plugins.Tests
{
  /// <summary>The SD plug-in's room, trade and channel drop-downs, which show the names typed into the device.</summary>
  public class SdChoiceTests
  {
    [Theory]
    [InlineData( "Räume", "Raum des Geräts", "Bad", "Wohnen|Raum 2|Bad|Raum 4|Raum 5|Raum 6|Raum 7|Raum 8" )]
    [InlineData( "Funktionen", "Gewerk", "Licht", "Licht|Gewerk 2|Heizung" )]
    [InlineData( "Funktionen", "Kanal der Taste", "Deckenlicht", "Deckenlicht|Kanal 2|Rollladen" )]
    public void EntryNShowsTheNameOfNumberNOrTheTypesTextWhenThatIsEmpty( string page, string row, string selected, string entries )
    {
      string shown = null, items = null;
      // Each run loads SD.xml and only reads the drop-down, then closes with OK.
      Sd.Run( Ui.LoadDevice( "SD.xml" ), dialog =>
      {
        Sd.Select( dialog, page );
        ComboBox box = (ComboBox)Sd.Rows( dialog )[row];
        shown = box.Text;
        // Joining the entries with '|' gives a single string to compare with the data row.
        items = string.Join( "|", box.Items.Cast<string>() );
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( selected, shown );
      Assert.Equal( entries, items );
    }

    [Theory]
    [InlineData( new[] { "Räume" }, "Name Raum 2", "Einbauort", "P-126" )]
    [InlineData( new[] { "Gewerke" }, "Name Gewerk 2", "Gewerk", "P-127" )]
    [InlineData( new[] { "Kanäle 1-8", "Kanal 2" }, "Bezeichnung", "Kanal der Taste", "P-128" )]
    public void ANameTypedInShowsInTheDropDownAndChoosingItWritesNumberN( string[] namePage, string nameRow, string row, string key )
    {
      Device device = Ui.LoadDevice( "SD.xml" );
      string entry = null;
      Sd.Run( device, dialog =>
      {
        Sd.Select( dialog, namePage );
        TextBox name = (TextBox)Sd.Rows( dialog )[nameRow];
        name.Text = "Küche";
        // The handler is called as leaving the box would call it, which writes the name into the
        // device.
        Sd.Handle( dialog, "textBox_Leave", name );
        // The drop-down is on Funktionen, so the page is changed after the name is written and its
        // rows are read again.
        Sd.Select( dialog, "Funktionen" );
        ComboBox box = (ComboBox)Sd.Rows( dialog )[row];
        // Index 1 is entry number 2, the entry the typed name belongs to.
        entry = (string)box.Items[1];
        box.SelectedIndex = 1;
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( "Küche", entry );
      // Choosing index 1 stores 2, since the stored number is the index plus one.
      Assert.Equal( 2, Convert.ToInt32( Ui.Parameter( device, key ).Value ) );
    }

    [Fact]
    public void RenamingARoomRebuildsItsPage()
    {
      string entry = null;
      Sd.Run( Ui.LoadDevice( "SD.xml" ), dialog =>
      {
        Sd.Select( dialog, "Räume" );
        TextBox name = (TextBox)Sd.Rows( dialog )["Name Raum 2"];
        name.Text = "Küche";
        Sd.Handle( dialog, "textBox_Leave", name );
        // Read after the handler, the drop-down on the same page already shows the new name, so
        // the page was rebuilt.
        entry = (string)( (ComboBox)Sd.Rows( dialog )["Raum des Geräts"] ).Items[1];
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( "Küche", entry );
    }

    [Fact]
    public void RenamingAChannelRelabelsItsTreeNode()
    {
      string label = null;
      Sd.Run( Ui.LoadDevice( "SD.xml" ), dialog =>
      {
        TreeNode node = Sd.Select( dialog, "Kanäle 1-8", "Kanal 2" );
        TextBox name = (TextBox)Sd.Rows( dialog )["Bezeichnung"];
        name.Text = "Küche";
        Sd.Handle( dialog, "textBox_Leave", name );
        // The node Select returned is read after the rename, so its Text shows the new label in
        // place.
        label = node.Text;
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( "Kanal 2 : Küche", label );
    }
  }
}
