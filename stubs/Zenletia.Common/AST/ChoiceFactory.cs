// Replaces the non-generic Choice factory of the maker's framework (not in the first commit), written from
// its callers in 001 (Python parser): Choice.Create<T1, T2>(value1, value2) makes the choice of whichever
// of the two values is there (the parser passes one of them and null for the other).
namespace Zenletia.Common.AST;

public static class Choice
{
    /// <summary>The choice holding <paramref name="value1"/> when it is not null, else <paramref name="value2"/>.</summary>
    public static Choice<T1, T2> Create<T1, T2>(T1 value1, T2 value2)
        => value1 != null ? new Choice<T1, T2>(value1) : new Choice<T1, T2>(value2);
}
