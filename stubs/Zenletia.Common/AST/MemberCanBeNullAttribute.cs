// Replaces the framework's MemberCanBeNullAttribute of Zenletia.Common.AST (not in the first commit): generated
// node classes (150 InfPcScheduleOptions) mark the members of a node that may be null, by node name and
// member position.
namespace Zenletia.Common.AST;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = true)]
public sealed class MemberCanBeNullAttribute(string nodeName, int memberIndex) : Attribute
{
    public string NodeName { get; } = nodeName;

    public int MemberIndex { get; } = memberIndex;
}
