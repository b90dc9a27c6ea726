// Added: the first commit uses this interface (the hexadecimal literal nodes implement it; 125 HexadecimalUtils tests for it) but does not hold it; written from its callers.
// It is an ANSI-level role (its callers in 085/125 are not Teradata-specific) and belongs in 056, which does not
// hold it either; it stands here until 056 has it.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A literal written in hexadecimal notation ('..'XB, 'ab'XC, 'ab'XI).</summary>
public interface ISqlHexadecimalValue : ISql
{
}
