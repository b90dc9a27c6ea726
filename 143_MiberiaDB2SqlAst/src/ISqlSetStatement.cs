// Added: ISqlSetStatement (namespace Miberia.AnsiSql.AST) is used by Db2SetVariable and by 089's
// Db2SetVariableStatementReplacer but is held by no part: the role of a SET statement whose parts (the
// assignments) can be read one by one. Only the DB2 parts use it, so it stands beside its implementer;
// it belongs in 056 if another dialect needs it.
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST;

public interface ISqlSetStatement
{
    /// <summary>The assignments of the statement, in order.</summary>
    IList<ISqlSetBody> GetParts();
}
