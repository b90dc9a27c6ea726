/*
 * Abstract base for set-item nodes. It declares no members of its own, and each constructor only
 * forwards to the matching HvCompound constructor, so derived types pick the plain, located, error
 * or text-based form.
 */
namespace Miberia.Hv.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowflakeScript = SnowFlake.Common.Script.Ast;
using AnsiSql = Miberia.AnsiSql.AST;

public abstract class HvSetItem : HvCompound
{
    #region Metadata
    /// <summary>
    /// Name.
    /// </summary>
    public const string NodeName = "SetItem";
    #endregion
    [ExcludeFromCodeCoverage]
    protected HvSetItem(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvSetItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvSetItem(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always passes isError true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvSetItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvSetItem(PlainAtom node) : base(node)
    {
    }

}
