/*
 * Replaces an equality predicate that carries a definition catalog rewrite decoration with two
 * comparisons joined by AND. The first compares the rewrite's name column to the upper-cased
 * object name. The second compares its schema column to the upper-cased schema name, or to
 * CURRENT_SCHEMA() when there is no schema. Because the key is AnyKey, every equality reaches
 * IsApplicable. BeforeChildren stops descent into decorated predicates so their old operands are
 * not rewritten on their own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Converts SQL Server object id predicates against the catalog views to Snowflake catalog lookups.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefinitionCatalogObjectIdReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance) is not null;
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // IsApplicable and NewNode share no state, so the rewrite is looked up again; if it is
        // null, the predicate is returned unchanged.
        var rewrite = TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance);

        if (rewrite is null)
        {
            return node;
        }

        // Names are upper-cased with the invariant culture, e.g. object name "MyProc" becomes the
        // literal 'MYPROC'.
        var identifierComparison = Sql.Eql(
            TSql.SingleNameExpr(Sql.Ident(rewrite.NameColumn)),
            Sql.LiteralExpr(Sql.Literal(rewrite.ObjectName.ToUpperInvariant())));

        // The default schema value is a CURRENT_SCHEMA call with an empty argument list; it is
        // kept only when the rewrite has no schema name.
        SqlExpr schemaValue = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"CURRENT_SCHEMA"),
            Sql.ArgumentList(null));

        // An empty SchemaName means no schema was given; "Sales" becomes the literal 'SALES'.
        if (rewrite.SchemaName.Length > 0)
        {
            schemaValue = Sql.LiteralExpr(Sql.Literal(rewrite.SchemaName.ToUpperInvariant()));
        }

        var schemaComparison = Sql.Eql(
            TSql.SingleNameExpr(Sql.Ident(rewrite.SchemaColumn)),
            schemaValue);

        var result = Sql.And(identifierComparison, schemaComparison);

        // The issue is placed above the whole AND, and only in the fallback case where the schema
        // comes from the connection.
        if (rewrite.SchemaName.Length == 0)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.SchemaAssumedFromConnectionContext, Zenletia.Common.AST.CommentPos.Above);
        }

        return result;
    }

    protected override void BeforeChildren(SqlEql node, TSqlToSnowContext ctx)
    {
        if (TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance) is not null)
        {
            // The predicate's children are skipped so that no other delegate rewrites the operands
            // being replaced.
            ctx.Visitor.SkipChildren();
        }
    }
}
