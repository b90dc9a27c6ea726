/*
 * Abstract base for Scala function-definition nodes. Subclasses supply the name, the parameter
 * types and the parameter-list count. From those, this class derives a one-element name array and
 * a signature string. The protected constructors only forward to SclCompound, for a plain node, a
 * located node, an error node, or a node built from raw text or an atom.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Microsoft.VisualBasic.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract class SclFunDef : SclCompound, ISclFunDefDcl
{
    public const string NodeName = "FunDef";

    public abstract string[] GetParamTypes();
    public abstract int GetParamListCount();
    public string[] GetNames()
    {
        return new[] { GetName() };
    }

    public virtual string GetTypeName() => default;
    public string GetFunctionSignature()
    {
        var name = GetName();
        var paramTypes = GetParamTypes();
        // A null type array gives empty parentheses; for name f with types Int and String the
        // result is f(Int.String).
        var joinedParams = paramTypes is null ? string.Empty : string.Join(".", paramTypes);
        return $"{name}({joinedParams})";
    }

    [ExcludeFromCodeCoverage]
    protected SclFunDef(int __filler) : base(0)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDef(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDef(Sequence<PlainAtom> text) : base(text)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDef(PlainAtom node)
        : base(node)
    { }
}
