// Added: the first commit uses this interface (TdStatementWithTermination implements it; 125 ConversionMappingFilter tests for it) but does not hold it; written from its callers.
// It is an ANSI-level role (its callers in 085/125 are not Teradata-specific) and belongs in 056, which does not
// hold it either; it stands here until 056 has it.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A node that only wraps another node (a statement and its terminator) and adds no meaning of its own.</summary>
public interface ISqlStructuralWrapper : ISql
{
}
