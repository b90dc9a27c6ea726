/*
 * Abstract base for the elements that can follow USING INDEX. It has no members of its own and
 * only passes each way of building a node (plain, located, error, raw text, wrapped atom) on to
 * OraCompound.
 */
namespace Miberia.Ora.Sql.Ast;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

public abstract partial class OraUsingIndexElement : OraCompound
{
    public const string NodeName = "UsingIndexElement";

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexElement(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexElement(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always flags the node as an error by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUsingIndexElement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexElement(PlainAtom node)
        : base(node)
    {
    }
}
