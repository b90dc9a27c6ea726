/*
 * Rewrites a single-name reference that carries a definition catalog rewrite decoration. If the
 * rewrite reads the definition column, the reference is renamed to that column. Otherwise it
 * becomes a GET_DDL call that takes the routine's object type and its lookup name with a
 * parenthesised signature. Those GET_DDL calls are what let the routine-read replacer drop FROM
 * and WHERE.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Translates definition catalog name references either to the definition column
/// or to a <c>GET_DDL</c> call.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefinitionCatalogTextReplacer : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance) is not null;
    }

    protected override SqlExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        var rewrite = TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance);

        if (rewrite is null)
        {
            return node;
        }

        // This path keeps a plain column reference, so the surrounding FROM still supplies the
        // value.
        if (rewrite.ReadsDefinitionColumn)
        {
            return TSql.SingleNameExpr(Sql.Ident(rewrite.DefinitionColumn));
        }

        // The null-forgiving operator assumes a signature decoration exists whenever the
        // definition column is not read.
        var signature = TSqlDecorations.GetDefinitionCatalogSignature(node, ctx.ItemInstance)!;

        // For example, type "procedure", lookup name "MYPROC" and signature "NUMBER" give
        // GET_DDL('procedure', 'MYPROC(NUMBER)'); an empty signature gives 'MYPROC()'.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"GET_DDL"),
            Sql.ArgumentList(
                new List<SqlArgumentBase?>
                {
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(rewrite.RoutineObjectType))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(rewrite.LookupName + "(" + signature + ")"))),
                }));
    }
}
