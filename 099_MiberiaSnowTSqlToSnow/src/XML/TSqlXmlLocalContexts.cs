using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.XML;

// The local contexts the XML method replacers fill in IsApplicable and read in NewNode.

public struct TSqlXmlPredicatedExistLocalContext
{
    public TSqlXmlPredicatedExistPath? Path;
}

public struct TSqlXmlBase64LocalContext
{
    public string ColumnName;
    public int? PadToByteLength;
}
