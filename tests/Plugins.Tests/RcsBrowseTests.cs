/*
 * Tests of browsing the RCS dialog opened through LkUiPlugInAdapter on a device read from RCS.xml.
 * Each test gives Ui.Run a callback that acts on the dialog, copies what it sees into locals and
 * ends with Ui.Close on buttonOK. The assertions then run on those locals after Ui.Run returns.
 * RcsPage reads a page as a user sees it: it finds tree nodes by their text anywhere in
 * treeViewParameter and pairs the controls of panelNames and panelValues by their position from
 * the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using Xunit;
using ZALNOVIO.RCSPlugin0;

namespace Plugins.Tests
{
  /// <summary>What a user sees and does on a parameter page of the RCS dialog.</summary>
  static class RcsPage
  {
    /// <summary>
    /// This searches only the nodes already in the tree, in pre-order, so the first node with that
    /// text wins. First throws InvalidOperationException when no node has the text. Children not
    /// yet built on expansion cannot be found.
    /// </summary>
    public static TreeNode Node( Form dialog, string text )
    {
      return All( Ui.Find<TreeView>( dialog, "treeViewParameter" ).Nodes ).First( n => n.Text == text );
    }

    /// <summary>
    /// Yields each node before its children, depth first, over the whole collection.
    /// </summary>
    static IEnumerable<TreeNode> All( TreeNodeCollection nodes )
    {
      foreach( TreeNode n in nodes )
      {
        yield return n;
        foreach( TreeNode m in All( n.Nodes ) ) yield return m;
      }
    }

    /// <summary>
    /// Setting SelectedNode selects the page as a click would. Node throws if no node has the
    /// page's text.
    /// </summary>
    public static void Select( Form dialog, string page ) { Ui.Find<TreeView>( dialog, "treeViewParameter" ).SelectedNode = Node( dialog, page ); }

    /// <summary>
    /// Ordering by Top makes the row order follow where the controls sit, not their order in
    /// Controls.
    /// </summary>
    static List<Control> TopDown( Form dialog, string panel )
    {
      return Ui.Find<Panel>( dialog, panel ).Controls.Cast<Control>().OrderBy( c => c.Top ).ToList();
    }

    /// <summary>The rows of the shown page, top down: the name on the left, the control on the right.</summary>
    public static List<KeyValuePair<string, Control>> Rows( Form dialog )
    {
      // The i-th name pairs with the i-th value control, so both panels must hold one control per
      // row. With fewer value controls, values[i] throws.
      List<Control> values = TopDown( dialog, "panelValues" );
      return TopDown( dialog, "panelNames" ).Select( ( n, i ) => new KeyValuePair<string, Control>( n.Text, values[i] ) ).ToList();
    }

    public static string[] Names( Form dialog ) { return Rows( dialog ).Select( r => r.Key ).ToArray(); }

    /// <summary>
    /// Single throws unless exactly one row has that name, and the cast throws when that row's
    /// control is not a T.
    /// </summary>
    public static T Control<T>( Form dialog, string name ) where T : Control { return (T)Rows( dialog ).Single( r => r.Key == name ).Value; }

  }

  public class RcsBrowseTests
  {
    [Fact]
    public void SelectingAPageShowsItsVisibleParametersAsRowsInDisplayOrder()
    {
      Device device = Ui.LoadDevice( "RCS.xml" );
      // Results are copied out of the callback into these locals.
      string[] names = null;
      Type[] kinds = null;
      System.Drawing.Size picture = System.Drawing.Size.Empty;
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        RcsPage.Select( dialog, "General" );
        names = RcsPage.Names( dialog );
        kinds = RcsPage.Rows( dialog ).Select( r => r.Value.GetType() ).ToArray();
        picture = RcsPage.Control<PictureBox>( dialog, "Device picture" ).Image.Size;
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( new[] { "General settings", "Operating mode", "Delay (s)", "Brightness (%)", "Display text", "Setpoint (°C)",
        "Hysteresis (K)", "Firmware level", "Device picture" }, names );
      Assert.DoesNotContain( "Service value", names );     // hidden on the device
      // The heading row is a Label and Firmware level a NumericUpDown. Setpoint and Hysteresis
      // come as TextBox, like Display text.
      Assert.Equal( new[] { typeof( Label ), typeof( ComboBox ), typeof( NumericUpDown ), typeof( NumericUpDown ), typeof( TextBox ),
        typeof( TextBox ), typeof( TextBox ), typeof( NumericUpDown ), typeof( PictureBox ) }, kinds );
      // The picture must have the size of RCSPlugin0Splash.png in Ui.Folder. The file's image is
      // disposed once its size is compared.
      using( var splash = System.Drawing.Image.FromFile( System.IO.Path.Combine( Ui.Folder, "RCSPlugin0Splash.png" ) ) )
        Assert.Equal( splash.Size, picture );
      Assert.Empty( Ui.Messages );
    }

    [Fact]
    public void APageWithoutParametersShowsTheNoParametersText()
    {
      // The starting values are the opposite of the expected ones, so a callback that never ran
      // fails the assertions.
      bool shown = false, table = true;
      string text = null;
      Ui.Run( () => new LkUiPlugInAdapter(), Ui.LoadDevice( "RCS.xml" ), dialog =>
      {
        RcsPage.Select( dialog, "Texts" );
        RcsPage.Select( dialog, "Empty page" );
        Label label = Ui.Find<Label>( dialog, "labelNoParameter" );
        shown = label.Visible;
        text = label.Text;
        table = Ui.Find<Panel>( dialog, "panelNames" ).Visible;
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.True( shown );
      Assert.False( table );
      Assert.Equal( "This page has no parameters.", text );
    }

    // Extended (display order 121) releases "== 1" and "!= 1"; Level (126) releases "< 2", "<= 2", "> 2", ">= 2".
    [Theory]
    [InlineData( 0, 1, "Basic delay (s)", "Below level 2", "Up to level 2" )]
    [InlineData( 1, 2, "Extended delay (s)", "Up to level 2", "From level 2" )]
    [InlineData( 1, 3, "Extended delay (s)", "Above level 2", "From level 2" )]
    public void ParametersUnderAFreigabeShowOnlyWhileItsRuleHolds( int extended, int level, string delay, string level1, string level2 )
    {
      // Row one: Extended 0 fails == 1 and holds != 1, so Basic delay shows, and Level 1 holds < 2
      // and <= 2. Row two: Level 2 holds <= 2 and >= 2. Row three: Level 3 holds > 2 and >= 2.
      // Each case shows one delay and two of the four level rows. The values are set on the device
      // parameters by key before the dialog opens.
      Device device = Ui.LoadDevice( "RCS.xml" );
      ( (IDeviceParameter)device.Parameters.GetObject( "P-121" ) ).Value = extended;
      ( (IDeviceParameter)device.Parameters.GetObject( "P-126" ) ).Value = level;
      string[] names = null;
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        RcsPage.Select( dialog, "Functions" );
        names = RcsPage.Names( dialog );
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( new[] { "Extended functions", delay, "Level", level1, level2 }, names );
    }

    [Fact]
    public void ExpandingANodeBuildsItsChildrenOnDemand()
    {
      string[] before = null, after = null, grandchild = null;
      Ui.Run( () => new LkUiPlugInAdapter(), Ui.LoadDevice( "RCS.xml" ), dialog =>
      {
        // Node finds Functions before it is expanded, and its child list then holds only the
        // placeholder DummyKnoten.
        TreeNode functions = RcsPage.Node( dialog, "Functions" );
        before = functions.Nodes.Cast<TreeNode>().Select( n => n.Text ).ToArray();
        // After Expand the placeholder is gone and the real child Channel A is there, itself
        // holding only a placeholder. So each level is built when it is first expanded.
        functions.Expand();
        after = functions.Nodes.Cast<TreeNode>().Select( n => n.Text ).ToArray();
        grandchild = functions.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ).ToArray();
        Ui.Close( dialog, "buttonOK" );
      } );
      Assert.Equal( new[] { "DummyKnoten" }, before );
      Assert.Equal( new[] { "Channel A" }, after );
      Assert.Equal( new[] { "DummyKnoten" }, grandchild );
    }
  }
}
