// Added: the first commit uses this interface (in the dialects' node classes: 161; and their callers: 092,
// 186, 125, 008, 010) but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A routine defined inside another code unit (a function or procedure body nested in a block or package).</summary>
public interface ISqlEmbeddedObjectDefinition : ISqlCompound
{
    /// <summary>The kinds of code unit it may stand in (161's routines hold it; 010's lineage reads it).</summary>
    ISet<ElementKind?> ValidParentTypes { get; }
}
