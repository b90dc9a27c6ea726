// Replaces ICompound.As<T>() of the maker's framework (not in the first commit): the typed view of a node
// that the AST matchers' Prepare methods take (021 MatcherProcessor: xP.As<SclCallFunctionExpr>()).
namespace Zenletia.Common.AST;

public static class CompoundCastExtensions
{
    /// <summary><paramref name="node"/> as a <typeparamref name="T"/>, or null when it is another kind of node.</summary>
    public static T As<T>(this ICompound node) where T : class => node as T;
}
