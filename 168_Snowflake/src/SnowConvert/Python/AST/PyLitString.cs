/*
 * Abstract base that PyLitStringLiteral and PyLiteralSql derive from. It adds no members of its
 * own. Each protected constructor forwards to PyCompound, and the location-only constructor marks
 * the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST;
public abstract class PyLitString : PyCompound
{
    public const string NodeName = "LitString";
    public abstract override string GetName();

    [ExcludeFromCodeCoverage]
    protected PyLitString(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitString(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitString(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitString(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitString(PlainAtom node) : base(node)
    {
    }
}
