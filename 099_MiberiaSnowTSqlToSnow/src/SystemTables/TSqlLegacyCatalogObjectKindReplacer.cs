/*
 * Rewrites an equality predicate that the legacy catalog analysis has tagged as an object-kind
 * join predicate so that it compares against the literal 'BASE TABLE'. The delegate is exported to
 * both the Sy->Snow and TSql->Snow pipelines at lowest priority. IsApplicable reads the predicate
 * kind from the current item instance, and NewNode returns a copy rather than changing the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using DecorationsClass = Miberia.Snow.Common.Decorations;
using Miberia.Assessment.AssessmentMode;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLegacyCatalogObjectKindReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
        => node.GetLegacyCatalogJoinPredicateKind(ctx.ItemInstance)
            == LegacyCatalogJoinPredicateKind.ObjectKind;

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // Replace the right operand with 'BASE TABLE'
        const string baseTable = "BASE TABLE";
        SqlExpr newNode = Sql.LiteralExpr(Sql.Literal((LiteralValue) baseTable));
        // Copy receives the literal as its third argument, the new right operand, and null for the
        // other two parts.
        return node.Copy(null, null, newNode, ctx);
    }
}
