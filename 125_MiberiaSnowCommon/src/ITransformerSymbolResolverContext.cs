// Added: the first commit uses this type (IToJsContext, PostfixScopeTransformAstDelegate here; 032, 099, 186)
// but does not hold it; written from its callers, beside its replacer counterpart IReplacerSymbolResolverContext.
namespace Miberia.Snow.Common;

/// <summary>
/// The symbol scopes of a transformation (to JavaScript or another target): scope transform delegates open
/// a node's scope on entering it and close it on leaving it.
/// </summary>
public interface ITransformerSymbolResolverContext : ISymbolResolverContext
{
}
