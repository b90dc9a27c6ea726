// Added: the first commit names OraKeywords (the NVL and NUMTO*INTERVAL function replacers' selection keys, the
// CURRVAL check of the sequence replacer) but does not hold it; written from its callers.
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>Oracle names and keyword kinds the replacers select on.</summary>
public static class OraKeywords
{
    public const string OraNvlFunctionName = "NVL";
    public const string OraNumToDsIntervalFunctionName = "NUMTODSINTERVAL";
    public const string OraNumToYmIntervalFunctionName = "NUMTOYMINTERVAL";
    public const Keyword CURRVAL = (Keyword)CurrValNextVal.Currval;
}
