using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Visitor for detecting SqlInPredicate nodes in SQL ASTs.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlInPredicateVisitor : BaseAssessmentVisitor<SqlInPredicate, PreConversionAssessmentContext>
{
    /// <summary>
    /// Marks the predicate's value as used with a valid operator.
    /// </summary>
    protected override void BeforeChildren(SqlInPredicate node, PreConversionAssessmentContext ctx)
        => Decorations.SetSubQueryOperatorValid(node.InPredicateValue, ctx.ItemInstance);

    /// <summary>
    /// Determines if the visitor should operate on the current node based on decorations.
    /// </summary>
    protected override bool IsApplicable(SqlInPredicate node, PreConversionAssessmentContext ctx)
        => node.InPredicateValue is SqlSubQuery sqlSubQuery &&
        Decorations.GetDecorationSubQueryType(sqlSubQuery, ctx.ItemInstance) != SubQueryTypes.None;
}
