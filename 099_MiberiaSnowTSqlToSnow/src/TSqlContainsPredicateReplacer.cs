/*
 * Leaves a full-text CONTAINS predicate in place without visiting its children, and attaches an
 * EWI on the right that names it as the full-text CONTAINS predicate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces <c>CONTAINS(col, 'value')</c> predicate with an EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlContainsPredicateReplacer() :
    TSqlSingleReplaceAstDelegate<TSqlContainsPredicate, SqlExpr, TSqlToSnowContext>
{
    private const string ContainsPredicateNodeName = "FULL-TEXT CONTAINS PREDICATE";

    protected override void BeforeChildren(TSqlContainsPredicate node, TSqlToSnowContext ctx)
    {
        // Because the children are skipped, the column and search value inside the predicate keep
        // their T-SQL form.
        ctx.Visitor.SkipChildren();
    }

    protected override SqlExpr NewNode(TSqlContainsPredicate node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(
            node, ctx, IssueName.FullTextContainedPredicate,
            CommentPos.Right, ContainsPredicateNodeName);
        return node;
    }
}
