// Replaces Zenletia.Matchine.Runtime.RuleNodeMethodAttribute of the maker's framework (not in the first
// commit): the mark the rule generator puts on a generated rule method (147's Oracle rules), naming the
// rule and, per alternative, what it builds. The runtime here reads no such marks; the attribute keeps
// what the generated code gives it.
namespace Zenletia.Matchine.Runtime;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
public sealed class RuleNodeMethodAttribute : Attribute
{
    public RuleNodeMethodAttribute(uint ruleId, int[] alternatives)
    {
        RuleId = ruleId;
        Alternatives = alternatives ?? Array.Empty<int>();
    }

    /// <summary>The generator's id of the rule.</summary>
    public uint RuleId { get; }

    /// <summary>One entry per alternative of the rule, in the order the method tries them.</summary>
    public IReadOnlyList<int> Alternatives { get; }
}
