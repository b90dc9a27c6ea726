using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Visitor for detecting SqlComparisonOperation nodes in SQL ASTs.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlQuantifiedComparisonVisitor : BaseAssessmentVisitor<SqlComparisonOperation, PreConversionAssessmentContext>
{
    /// <summary>
    /// Marks the right operand as used with a valid operator.
    /// </summary>
    protected override void EnterNodeLogic(SqlComparisonOperation node, PreConversionAssessmentContext ctx)
        => Decorations.SetSubQueryOperatorValid(node.Right, ctx.ItemInstance);

    /// <summary>
    /// Determines if the visitor should operate on the current node based on decorations.
    /// </summary>
    protected override bool IsApplicable(SqlComparisonOperation node, PreConversionAssessmentContext ctx)
        => node.Alias.HasValue && node.Right is SqlSubQuery sqlSubQuery &&
        Decorations.GetDecorationSubQueryType(sqlSubQuery, ctx.ItemInstance) != SubQueryTypes.None;
}
