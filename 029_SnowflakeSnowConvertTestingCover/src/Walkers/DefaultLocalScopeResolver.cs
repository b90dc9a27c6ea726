// Added: the first commit uses this class (InventoryWalker's scope resolver when none is given) but does not
// hold it; written from its caller and the interface it implements.
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers;

/// <summary>
/// The scopes of a source read on its own (no dialect adds scope rules): the walker asks it only about
/// nodes that are not <see cref="IScopeDefining"/>, and in the shared ANSI tree every node that opens a
/// coverage scope (procedure, IF/ELSE IF/ELSE arms, loop bodies, exception handlers) declares it itself,
/// so such a node opens none.
/// </summary>
internal sealed class DefaultLocalScopeResolver : ISourceScopeResolver
{
    public (CoverageKind kind, ICompound scopeNode)? GetScope(ICompound node, ICompound childBelow)
        => node is IScopeDefining defining ? defining.GetScope(childBelow) : null;
}
