// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 SqlSymbolKeyFactory and BaseScopeLoader key routines by name and parameters).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlNodeWithSignatureDefinition : ISqlCompound
{
    /// <summary>The name of the routine defined.</summary>
    ISqlName GetName();

    /// <summary>The parameters of the routine (null when it declares none).</summary>
    IEnumerable<ITypedParameter> StatementParameters { get; }
}
