/*
 * Abstract base for Cal compound nodes: every constructor forwards to SqlCompound and touches
 * InitToken so that the Cal language services are read first, and Services reports
 * CalLanguageServices.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Base class for all Cal compound objects
/// </summary>
public abstract class CalCompound : SqlCompound, ICalCompound
{
    /// <summary>
    /// Touched by each constructor; the constructor that takes only a location passes isError true,
    /// so it always builds an error node.
    /// </summary>
    static readonly Nil InitToken = CalLanguageServices.InitToken;

    public const string NodeName = "Compound";

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected CalCompound(int __filler) : base(0)
    {
        _ = InitToken;
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected CalCompound(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected CalCompound(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected CalCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected CalCompound(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => CalLanguageServices.Instance;
}
