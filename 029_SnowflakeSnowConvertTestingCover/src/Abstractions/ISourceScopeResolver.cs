/*
 * Maps a node and the child below it to a coverage kind and scope node, or returns null.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

internal interface ISourceScopeResolver
{
    (CoverageKind kind, ICompound scopeNode)? GetScope(ICompound node, ICompound childBelow);
}
