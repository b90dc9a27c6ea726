/*
 * Abstract base for transition-table-or-variable nodes. It holds the shared AsClause child and
 * leaves copying to subclasses. Copy only forwards its arguments to the abstract
 * CopyTransitionTableOrVariable, so each concrete subclass decides how aas, name and the tracker
 * token source are applied.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public abstract class SqlTransitionTableOrVariable : SqlCompound
{
    [ExcludeFromCodeCoverage]
    protected abstract SqlTransitionTableOrVariable CopyTransitionTableOrVariable(bool? aas, SqlName name, ICopyTrackerTokenSource? trackerTokenSource);
    /// <summary>
    /// The int parameter only tells this overload apart. It stores asClause without a location or a
    /// null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTransitionTableOrVariable(SqlAsClause asClause, int __filler) : base(0)
    {
        this.AsClause = asClause;
    }
    [ExcludeFromCodeCoverage]
    protected SqlTransitionTableOrVariable(ref LocationInfo locationInfo, SqlAsClause asClause) : base(ref locationInfo, false)
    {
        this.AsClause = asClause;
    }
    /// <summary>
    /// The error-node constructors leave AsClause null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTransitionTableOrVariable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected SqlTransitionTableOrVariable(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected SqlTransitionTableOrVariable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlTransitionTableOrVariable(PlainAtom node) : base(node) { }
    /// <summary>
    /// The AsClause
    /// </summary>
    public readonly SqlAsClause AsClause;
    public const string NodeName = "TransitionTableOrVariable";
    /// <summary>
    /// Arguments, including defaults, are forwarded as given, so the override in each subclass
    /// decides what a null aas or name means.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTransitionTableOrVariable Copy(bool? aas = default(bool?), SqlName name = default(SqlName), ICopyTrackerTokenSource? trackerTokenSource = default(ICopyTrackerTokenSource))
    {
        return this.CopyTransitionTableOrVariable(aas, name, trackerTokenSource);
    }
}
