// Stand-in for the ETS host's EtecFwk interop types: the host's log and its language setting.
using System;
using System.Collections.Generic;

namespace EIBA.Interop.EtecFwk
{
  public enum LOGSEVERITY { LOGSEVERITY_INFORMATION, LOGSEVERITY_WARNING, LOGSEVERITY_ERROR }

  /// <summary>The host's log: every entry is kept in Entries, and appended to the file named by ETS_LOG when set.</summary>
  public class LogSourceClass
  {
    public static readonly List<string> Entries = new List<string>();
    public string Source { get; set; }

    public void Log( LOGSEVERITY severity, string text )
    {
      string line = severity + " " + Source + ": " + text;
      lock( Entries ) Entries.Add( line );
      string file = Environment.GetEnvironmentVariable( "ETS_LOG" );
      if( !string.IsNullOrEmpty( file ) )
        System.IO.File.AppendAllText( file, line + Environment.NewLine );
    }
  }

  public interface Localise { void GetDefaultLCID( out uint lcid ); }

  /// <summary>The host's language: the setting ETS_LCID, 1031 by default.</summary>
  public class LocaliseClass : Localise
  {
    public void GetDefaultLCID( out uint lcid )
    {
      string setting = Environment.GetEnvironmentVariable( "ETS_LCID" );
      lcid = string.IsNullOrEmpty( setting ) ? 1031u : Convert.ToUInt32( setting );
    }
  }
}
