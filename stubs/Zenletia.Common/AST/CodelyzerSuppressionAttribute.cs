// Replaces Zenletia.Common.AST.CodelyzerSuppressionAttribute of the maker's framework (not in the first commit): the
// mark that exempts a generated class from one rule of the maker's code analyzer (021: [CodelyzerSuppression("CDZ-0004")]).
namespace Zenletia.Common.AST;

/// <summary>Exempts the marked class from the analyzer rule <see cref="RuleId"/>.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
public sealed class CodelyzerSuppressionAttribute : Attribute
{
    public CodelyzerSuppressionAttribute(string ruleId)
    {
        RuleId = ruleId;
    }

    public string RuleId { get; }
}
