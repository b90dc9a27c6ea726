// Replaces Zenletia.Common.AST.AstGeneratedAttribute of the maker's framework (not in the first commit): the
// mark the AST generator puts on the classes it writes (213 XmCompound, XmDocument, XmElement, XmEmit ...).
namespace Zenletia.Common.AST;

/// <summary>Marks a class written by the AST generator.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
public sealed class AstGeneratedAttribute : Attribute
{
}
