using EIBA.Interop.EtecFwk;

namespace TSBaseTypes
{
  // Pixel width tables of the display fonts: Data[4] is the first character, widths start at index 6.
  // The tables are blank placeholders.
  public static class ZeichensatzJungCP1252_0 { public static readonly byte[] Data = new byte[256]; }
  public static class ZeichensatzJungCP1252_1 { public static readonly byte[] Data = new byte[256]; }
  public static class ZeichensatzJungCP1252_2 { public static readonly byte[] Data = new byte[256]; }

  public static class Ets3Helper
  {
    /// <summary>The language (LCID) of the running host.</summary>
    public static uint CurrentRunningEts3Language
    {
      get
      {
        uint nLCID;
        new LocaliseClass().GetDefaultLCID( out nLCID );
        return nLCID;
      }
    }
  }
}
