// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlAlterTableStatement, 040 BQAlterTableStatement, 010 LineageExt, 125).
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

/// <summary>A node that refines the caller element lineage reports for a relation it takes part in.</summary>
public interface IDynamicCallerElement
{
    CallerElement GetCallerElement(RelationKind relationKind, CallerElement currentCallerElement);
}
