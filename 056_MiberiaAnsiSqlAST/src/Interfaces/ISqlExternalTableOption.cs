// Added: the first commit uses this interface (the dialects' option lists 095 HvTableProperties and 040
// BQOptions implement it; 187's SqlOptionsReplacer rewrites it through GetOptionsList) but does not hold
// it; written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>An option list of an external table (TBLPROPERTIES, OPTIONS ...): its options one by one.</summary>
public interface ISqlExternalTableOption : ISqlCompound
{
    /// <summary>The options of the list with their separating commas.</summary>
    Sequence<ISqlDdlOption, SqlComma> GetOptionsList();
}
