// Replaces Zenletia.Common.AST.UncheckedConversions of the maker's framework (not in the first commit): the
// conversion helper generated node code imports with `using static` (101 VtPartitionClauseOption) to pass
// children and read-back values without naming their types.
namespace Zenletia.Common.AST;

/// <summary>Conversions the compiler does not check: the value converts to whatever type its use needs.</summary>
public static class UncheckedConversions
{
    /// <summary>The value itself, typed so that it converts to the type its use needs (checked when it runs).</summary>
    public static dynamic Cast(object value) => value;
}
