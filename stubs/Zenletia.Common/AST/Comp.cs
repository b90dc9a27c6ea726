// Replaces Zenletia.Common.AST.Comp of the maker's framework (not in the first commit): the helpers a
// parser's node builders call to fill a node's members (Comp.Opt(child) for an optional member).
namespace Zenletia.Common.AST;

public static class Comp
{
    /// <summary>An optional member holding <paramref name="value"/>, empty when it is null.</summary>
    public static Option<T> Opt<T>(T value) => new Option<T>(value);
}
