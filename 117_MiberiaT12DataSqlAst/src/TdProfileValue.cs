/*
 * Abstract base shared by profile value nodes such as TdProfileIdent and TdProfileNull. It
 * declares no members of its own and only forwards each constructor form to TdCompound, so both
 * kinds can be handled through one type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
[ExcludeFromCodeCoverage]
public abstract class TdProfileValue : TdCompound
{
    public const string NodeName = "ProfileValue";

    [ExcludeFromCodeCoverage]
    protected TdProfileValue(int __filler) : base(0) { }

    [ExcludeFromCodeCoverage]
    protected TdProfileValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected TdProfileValue(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// This overload always marks the node as an error node by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdProfileValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdProfileValue(PlainAtom node) : base(node) { }

}
