/*
 * Abstract base for show-option nodes that adds no children of its own; each constructor forwards
 * to the matching OrasCompound constructor, and the overload that takes only a location always
 * marks the node as an error.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast;
[ExcludeFromCodeCoverage]
public abstract class OrasShowOption: OrasCompound
{
    /// <summary>
    /// Hides the inherited NodeName with this type's own name.
    /// </summary>
    public new const string NodeName = "ShowOption";

    [ExcludeFromCodeCoverage]
    protected OrasShowOption(int __filler): base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasShowOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasShowOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasShowOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasShowOption(PlainAtom node) : base(node)
    {
    }

}
