/*
 * Renames BigQuery's EXCEPT column modifier to Snowflake's EXCLUDE and keeps its argument list.
 * Any other modifier, such as REPLACE, is returned unchanged, and the visitor is told to skip the
 * operator's children.
 */
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using BQ = Miberia.BQ.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQExceptReplaceReplacer : SingleReplaceAstDelegate<Miberia.BQ.Sql.Ast.BQExceptReplaceOperator, Miberia.BQ.Sql.Ast.BQExceptReplaceOperator, BQToSnowContext>
{
    const string Exclude = "EXCLUDE";
    protected override Miberia.BQ.Sql.Ast.BQExceptReplaceOperator NewNode(Miberia.BQ.Sql.Ast.BQExceptReplaceOperator node, BQToSnowContext ctx)
    {
        // The qualified name is matched case-insensitively, so except and EXCEPT both take this
        // path.
        if (node.ExceptReplaceFunction.GetName().GetName(NameFormat.SimpleQualified).Equals("EXCEPT", StringComparison.OrdinalIgnoreCase))
        {
            // Only the function name is replaced; the copy carries the rest of the function over.
            SqlFunctionExpr except = node.ExceptReplaceFunction.Copy(
                name: Sql.SingleNameExpr(Exclude));

            return node.Copy(exceptReplaceFunction: except, trackerTokenSource: ctx);
        }

        // Modifiers other than EXCEPT keep the original node as written.
        return node;
    }

    /// <summary>
    /// Skips visiting the children of the EXCEPT/REPLACE operator, keeping its tokens.
    /// </summary>
    protected override void EnterNode(Miberia.BQ.Sql.Ast.BQExceptReplaceOperator node, BQToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.EnterNode(node, ctx);
    }
}
