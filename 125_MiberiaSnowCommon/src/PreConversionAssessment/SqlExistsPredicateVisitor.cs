using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Visitor for detecting SqlExistsPredicate nodes in SQL ASTs.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlExistsPredicateVisitor : BaseAssessmentVisitor<SqlExistsPredicate, PreConversionAssessmentContext>
{
    /// <summary>
    /// Marks the predicate's subquery as used with a valid operator.
    /// </summary>
    protected override void BeforeChildren(SqlExistsPredicate node, PreConversionAssessmentContext ctx)
        => Decorations.SetSubQueryOperatorValid(node.TableSubQuery, ctx.ItemInstance);

    /// <summary>
    /// Determines if the visitor should operate on the current node based on decorations.
    /// </summary>
    protected override bool IsApplicable(SqlExistsPredicate node, PreConversionAssessmentContext ctx)
        => Decorations.GetDecorationSubQueryType(node.TableSubQuery, ctx.ItemInstance) != SubQueryTypes.None;
}
