/*
 * Download tests for the dialog's FormLDC, run against the device at 1.1.20 on the simulated bus.
 * Each test gets a fresh temporary folder holding a 1600-byte text file, and tests that need a
 * charset write a 2048-byte charset file into Ui.Folder. Download opens the dialog on the RCS.xml
 * device, gets formLDC through Ui.Field and points it at the text file. A timer then clicks
 * Download and OK while ShowDialog runs. The assertions afterwards read the BusDevice: its memory,
 * the recorded data telegrams, and its restart and disconnect counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using EIBA.Interop.EtecHawk;
using Xunit;
using ZALNOVIO.RCSPlugin0;

namespace Plugins.Tests
{
  /// <summary>Service download (FormLDC) of a system-text file to the sample device on the simulated bus.</summary>
  public class RcsDownloadTests : IDisposable
  {
    /// <summary>
    /// AddressText turns 0x1114 into 1.1.20: 0x1114 &gt;&gt; 12 is 1, (0x1114 &gt;&gt; 8) &amp;
    /// 0x0F is 1, and 0x1114 &amp; 0xFF is 0x14, which is 20. The label assertion depends on this.
    /// </summary>
    const ushort Address = 0x1114;   // 1.1.20
    /// <summary>
    /// A new GUID per instance gives each test its own folder, which Dispose removes with its
    /// contents.
    /// </summary>
    readonly string folder = Path.Combine( Path.GetTempPath(), "RcsDownload" + Guid.NewGuid().ToString( "N" ) );
    /// <summary>
    /// The charset lies in Ui.Folder, not in the temporary folder. Only the tests that need it
    /// write it, and Dispose deletes it again. File.Delete raises nothing when the file is absent,
    /// so a test without a charset starts without one.
    /// </summary>
    readonly string charset = Path.Combine( Ui.Folder, "ZeichensatzGiraCP300.charset" );
    readonly string textFile;
    /// <summary>
    /// The bytes follow i * 7 + 3 cut to a byte (i = 40 gives 283, kept as 27), so a byte loaded to
    /// the wrong place shows. Only the first 1536 of the 1600 are expected on the device: 6 passes
    /// of 32 telegrams of 8 bytes.
    /// </summary>
    readonly byte[] text = Enumerable.Range( 0, 1600 ).Select( i => (byte)( i * 7 + 3 ) ).ToArray();
    /// <summary>
    /// 2048 bytes fill exactly 8 passes of 32 telegrams of 8 bytes.
    /// </summary>
    readonly byte[] chars = Enumerable.Range( 0, 2048 ).Select( i => (byte)( i * 3 + 1 ) ).ToArray();
    readonly List<int> progress = new List<int>();
    string label;

    public RcsDownloadTests()
    {
      Directory.CreateDirectory( folder );
      // Read big-endian, 0x01 and 0x2C give 1 * 256 + 44 = 300.
      text[0] = 0x01; text[1] = 0x2C;   // record 300
      textFile = Path.Combine( folder, "Texts.systemtext" );
      File.WriteAllBytes( textFile, text );
    }

    public void Dispose()
    {
      File.Delete( charset );
      Directory.Delete( folder, true );
    }

    /// <summary>Opens the dialog on the sample device, lets change alter the bus device, then shows the dialog's
    /// FormLDC as its Service Download button does and clicks Download, then OK.</summary>
    BusDevice Download( Action<BusDevice> change = null )
    {
      // The Bus indexer throws KeyNotFoundException when no device sits at 1.1.20. change runs
      // before the dialog opens, so the download meets the altered mask, hardware type or load
      // state.
      Device device = Ui.LoadDevice( "RCS.xml" );
      BusDevice bus = BusDevice.Bus[Address];
      change?.Invoke( bus );
      Ui.Run( () => new LkUiPlugInAdapter(), device, dialog =>
      {
        FormLDC ldc = Ui.Field<FormLDC>( dialog, "formLDC" );
        ldc.m_sFilenameText = textFile;
        ProgressBar bar = Ui.Find<ProgressBar>( ldc, "progressBarDownload" );
        // Each repaint of the bar records its value, which gives the percentages the progress
        // assertions look for.
        bar.Invalidated += ( s, e ) => progress.Add( bar.Value );
        // A WinForms Timer ticks on the UI thread's message loop, so its tick runs inside the
        // modal loop of ShowDialog below. Stopping it first keeps the download to one click. The
        // label is read straight after PerformClick, and the final text is expected there.
        var click = new Timer { Interval = 50 };
        click.Tick += ( s, e ) =>
        {
          click.Stop();
          Ui.Find<Button>( ldc, "buttonDownload" ).PerformClick();
          label = Ui.Find<Label>( ldc, "labelDescription" ).Text;
          Ui.Close( ldc, "buttonOK" );
        };
        click.Start();
        ldc.ShowDialog();
        Ui.Close( dialog, "buttonOK" );
      } );
      return bus;
    }

    /// <summary>
    /// The Memory indexer throws for any address never written, so a gap in the load fails here
    /// instead of reading as zero.
    /// </summary>
    static byte[] Read( BusDevice bus, uint address, int count )
    {
      return Enumerable.Range( 0, count ).Select( i => bus.Memory[address + (uint)i] ).ToArray();
    }

    [Fact]
    public void DownloadLoadsCharsetAndTextPatchesTheirFirstBytesLastThenRestartsAndDisconnects()
    {
      File.WriteAllBytes( charset, chars );
      BusDevice bus = Download();
      Assert.Empty( Ui.Messages );
      // This counts distinct addresses. The text at 119808..121343 ends below the charset at
      // 128000..130047, so 2048 + 1536 = 3584 means no overlap and no extra byte.
      Assert.Equal( 2048 + 1536, bus.Memory.Count );
      Assert.Equal( chars, Read( bus, 128000, 2048 ) );
      Assert.Equal( text.Take( 1536 ), Read( bus, 119808, 1536 ) );
      // 8 + 6 passes of 32 data telegrams, each load followed by its patch telegram
      Assert.Equal( 8 * 32 + 1 + 6 * 32 + 1, bus.Writes.Count );
      // There are 450 writes in all: 256 charset data telegrams, the charset patch at index 256,
      // 192 text data telegrams, and the text patch last. The first data telegram of each load
      // carries 0xFF bytes for the charset and zeros for the text. Its patch rewrites those 8
      // bytes with the real ones.
      Assert.Equal( 128000u, bus.Writes[8 * 32].Key );
      Assert.Equal( chars.Take( 8 ), bus.Writes[8 * 32].Value );
      Assert.Equal( Enumerable.Repeat( (byte)0xFF, 8 ), bus.Writes[0].Value );
      Assert.Equal( 119808u, bus.Writes.Last().Key );
      Assert.Equal( text.Take( 8 ), bus.Writes.Last().Value );
      Assert.Equal( new byte[8], bus.Writes[8 * 32 + 1].Value );
      // The one restart leaves Stopped false again, and the one disconnect gives the label its
      // final text.
      Assert.Equal( 1, bus.Restarts );
      Assert.Equal( 1, bus.Disconnects );
      Assert.False( bus.Stopped );
      Assert.Equal( "Disconnected from 1.1.20", label );
      Assert.Contains( 100, progress );
      Assert.Contains( 50, progress );
    }

    /// <summary>
    /// No charset file is written here, so only the text's 6 passes and its patch reach the device:
    /// 6 * 32 + 1 = 193 writes.
    /// </summary>
    [Fact]
    public void DownloadWithoutTheCharsetFileLoadsOnlyTheText()
    {
      BusDevice bus = Download();
      Assert.Empty( Ui.Messages );
      Assert.Equal( 1536, bus.Memory.Count );
      Assert.Equal( text.Take( 1536 ), Read( bus, 119808, 1536 ) );
      Assert.Equal( 6 * 32 + 1, bus.Writes.Count );
      Assert.Equal( 1, bus.Restarts );
      Assert.Equal( 1, bus.Disconnects );
    }

    /// <summary>
    /// Each row differs from the others in one value, and its message names the check that fails:
    /// mask version 0x0701 instead of 0x0705, hardware type 70 instead of 65, or load state 0
    /// instead of 1.
    /// </summary>
    [Theory]
    [InlineData( 0x0701, 65, 1, "ungültige Maskenversion" )]
    [InlineData( 0x0705, 70, 1, "ungültigerHardware-Type" )]
    [InlineData( 0x0705, 65, 0, "ungültiger Load-State der Applikation" )]
    public void DownloadRefusesTheDeviceButRestartsAndDisconnectsIt( int mask, int hardwareType, int loadState, string message )
    {
      File.WriteAllBytes( charset, chars );
      BusDevice bus = Download( b =>
      {
        b.MaskVersion = (ushort)mask;
        b.HardwareType = (byte)hardwareType;
        b.LoadState = (byte)loadState;
      } );
      // Exactly one entry is expected in Ui.Messages, and no telegram may reach the device, yet it
      // is still restarted and disconnected once.
      Assert.Equal( new[] { "Error occurred!: " + message }, Ui.Messages );
      Assert.Empty( bus.Writes );
      Assert.Equal( 1, bus.Restarts );
      Assert.Equal( 1, bus.Disconnects );
    }
  }
}
