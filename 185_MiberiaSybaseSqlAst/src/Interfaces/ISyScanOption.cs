// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast;

/// <summary>An option inside the parentheses of a Sybase LOAD TABLE scanning option (ESCAPES, FORMAT, QUOTES, ...).</summary>
public interface ISyScanOption : ISyAst, Zenletia.Common.AST.ICompound
{
}
