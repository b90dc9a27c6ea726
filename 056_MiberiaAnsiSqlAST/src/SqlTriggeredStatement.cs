/*
 * Abstract base for the statement a trigger runs. It adds no members beyond NodeName and only
 * forwards each constructor to SqlCompound; the LocationInfo-only overload creates an error node
 * with isError true.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public abstract class SqlTriggeredStatement : SqlCompound
{
    /// <summary>
    /// The int argument only selects this plain constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredStatement(int __filler) : base(0) { }
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredStatement(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredStatement(PlainAtom node) : base(node) { }
    public const string NodeName = "TriggeredStatement";
}
