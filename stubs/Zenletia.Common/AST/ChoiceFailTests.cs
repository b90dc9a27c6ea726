// Replaces the failure test of the maker's framework for rules that return a choice (part of the
// MλIsFail family of Zenletia.Matchine.Runtime; 005's hand-written rules call choice.MλIsFail()): a rule
// that matches none of its alternatives returns default(Choice<..>), which holds no node.
namespace Zenletia.Common.AST;

public static class ChoiceFailTests
{
    /// <summary>True when the choice holds no node (the rule failed).</summary>
    public static bool MλIsFail<T1, T2>(this Choice<T1, T2> value) => value.Value is null;

    /// <summary>True when the choice holds no node (the rule failed).</summary>
    public static bool MλIsFail<T1, T2, T3>(this Choice<T1, T2, T3> value) => value.Value is null;
}
