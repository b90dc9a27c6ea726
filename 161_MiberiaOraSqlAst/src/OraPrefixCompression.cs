/*
 * Abstract base for prefix compression nodes, implemented by OraPrefixCompressionCompress. It
 * holds no members and forwards each constructor form unchanged to OraCompound, so subclasses can
 * create normal, located and error nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract class OraPrefixCompression : OraCompound
{
    public const string NodeName = "PrefixCompression";

    [ExcludeFromCodeCoverage]
    protected OraPrefixCompression(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPrefixCompression(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPrefixCompression(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// The location-only form always passes isError true, which marks the node as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPrefixCompression(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPrefixCompression(PlainAtom node)
        : base(node)
    {
    }
}
