using System.Runtime.InteropServices;

namespace TSBaseTypes
{
  /// <summary>
  /// Daten eines Baumknotens
  /// </summary>
  [ComVisible( false )]
  public class LkUiTagDataNode
  {
    public bool _fExamined;       // true, wenn die Unterknoten schon aufgebaut sind
    public int _nUniqueNumber;
    public string _sKey;
    public string _sName;
    public string _sText;

    public LkUiTagDataNode( bool fExamined, int nUniqueNumber, string sKey, string sName, string sText )
    {
      _fExamined = fExamined;
      _nUniqueNumber = nUniqueNumber;
      _sKey = sKey;
      _sName = sName;
      _sText = sText;
    }
  }
}
