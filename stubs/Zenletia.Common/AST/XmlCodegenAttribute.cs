// Replaces Zenletia.Common.AST.XmlCodegenAttribute of the maker's framework (not in the first commit): the
// mark of the XML code generator on the node classes it writes (040 BQBytesLiteralExpr, BQCollateExpr,
// BQDatetimeLiteral). It only describes the generated code; nothing reads it at run time.
namespace Zenletia.Common.AST;

/// <summary>Marks a node class written by the XML code generator.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class XmlCodegenAttribute : Attribute
{
    /// <summary>The node kind's name.</summary>
    public string Name { get; set; }
}
