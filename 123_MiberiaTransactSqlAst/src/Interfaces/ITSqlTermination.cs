// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>The termination clause of ALTER DATABASE (ROLLBACK AFTER n, ROLLBACK IMMEDIATE, NO_WAIT); the option list also takes it as an option (OptionSpec).</summary>
public interface ITSqlTermination : ISqlCompound, ITSqlOptionSpec
{
}
