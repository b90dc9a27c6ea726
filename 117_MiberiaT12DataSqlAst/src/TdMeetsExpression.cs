using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

/// <remarks>TdMeetsExpression</remarks>
public partial class TdMeetsExpression
{
    /// <summary>
    /// Creates a copy of this node with the option to replace any of its members by the provided values.
    /// </summary>
    /// <param name="left">Will replace the node <c>Left</c> member.</param>
    /// <param name="not">Will replace the node <c>Not</c> member.</param>
    /// <param name="right">Will replace the node <c>Right</c> member.</param>
    /// <param name="trackerTokenSource">Token that will provide copy tracking.</param>
    /// <returns>A copy of this node with the replaced values, if any.</returns>
    [ExcludeFromCodeCoverage]
    public TdMeetsExpression Copy(SqlExpr left = null, Option<SqlNotKeywordBase>? not = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the current value". For Not, a null nullable keeps the
        // existing Option, while a supplied empty Option clears the negation.
        var copy = TdEmit.Instance.CreateMeetsExpression(
            left ?? this.Left,
            not.HasValue ? not.Value : this.Not,
            this.Meets,
            right ?? this.Right);
        // Records the origin-to-copy link so later passes can trace the copy back to this node.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Every member goes through the replacer, including Meets, unlike Copy which always keeps it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateMeetsExpression(
        ctx.Apply(Left),
        ctx.Apply(Not),
        ctx.Apply(Meets),
        ctx.Apply(Right));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;
}
