// Replaces the parser generator's ProductionRule attribute of the maker's framework (not in the first
// commit), in the form 132's GPParser writes it on the fragment parameter of a hand-written rule method
// to name the grammar production the method parses. It only describes the code; nothing reads it at
// run time.
namespace Zenletia.Common.Tools.Parser;

/// <summary>Names the grammar production ("Rule : Alternative") that a rule method's fragment parses.</summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
public sealed class ProductionRuleAttribute : Attribute
{
    public ProductionRuleAttribute(string production)
    {
        Production = production;
    }

    /// <summary>The production, e.g. "AlterPartitionChoiceValue : AlterPartitionValue".</summary>
    public string Production { get; }
}
