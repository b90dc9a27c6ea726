/*
 * Turns a Vertica LIKE predicate, whose operator kind may be a keyword, symbolic or negated form,
 * into a standard LIKE or ILIKE expression. The pattern and escape clause first go through the
 * shared LIKE helper; the operator kind then picks the target expression and whether NOT is added.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;
using Miberia.Snow.VtToSnow.Utils;
using Operator = Miberia.Vt.Sql.Ast.Operator;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtLikePredicateReplacer : SingleReplaceAstDelegate<VtLikePredicate, SqlExpr, VtToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override SqlExpr NewNode(VtLikePredicate node, VtToSnowContext ctx)
    {
        var (processedPattern, updatedEscapeSpecifier) =
            VtLikeUtils.ProcessLikeRightAndEscape(node.RightExpr, node.EscapeSpecifier.Value);

        // The LIKE set is checked before the ILIKE set; the two share no kind, so the order does
        // not change the result.
        if (IsLikeOperator(node.LikeOperator.Kind))
        {
            // NOT comes from a negated kind or a separate NOT token; e.g. NOTLIKEOP yields NOT
            // LIKE even with no NOT token.
            var hasNotModifier = IsNotLikeOperator(node.LikeOperator.Kind) || node.Not.HasValue;
            
            return Sql.LikeExpression(node.LeftExpr, 
                processedPattern, 
                hasNotModifier ? Sql.NotKeyword() : null, 
                updatedEscapeSpecifier);
        }

        if (IsILikeOperator(node.LikeOperator.Kind))
        {
            var hasNotModifier = IsNotILikeOperator(node.LikeOperator.Kind) || node.Not.HasValue;
            
            return Sql.ILikeExpression(node.LeftExpr, 
                processedPattern, 
                hasNotModifier ? Sql.NotKeyword() : null,
                escapeSpecifier: updatedEscapeSpecifier);
        }

        // A kind in neither set returns the original node, and the processed pattern is dropped.
        return node;
    }

    /// <summary>
    /// Includes the negated kinds, so IsNotLikeOperator must stay a subset of this set or its NOT
    /// would never be reached.
    /// </summary>
    private static bool IsLikeOperator(Operator kind)
    {
        return kind is 
            Operator.LIKEOP or 
            Operator.LIKEB or 
            Operator.LIKEBOP or 
            Operator.NOTLIKEOP or  
            Operator.NOTLIKEBOP;
    }

    /// <summary>
    /// Includes the negated kinds, so IsNotILikeOperator must stay a subset of this set or its NOT
    /// would never be reached.
    /// </summary>
    private static bool IsILikeOperator(Operator kind)
    {
        return kind is
            Operator.ILIKEOP or
            Operator.ILIKEB or
            Operator.ILIKEBOP or
            Operator.NOTILIKEOP or
            Operator.NOTILIKEBOP;
    }
    
    private static bool IsNotLikeOperator(Operator kind)
    {
        return kind is Operator.NOTLIKEOP or Operator.NOTLIKEBOP;
    }

    private static bool IsNotILikeOperator(Operator kind)
    {
        return kind is Operator.NOTILIKEOP or Operator.NOTILIKEBOP;
    }
}
