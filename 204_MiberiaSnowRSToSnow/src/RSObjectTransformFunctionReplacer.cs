/*
 * Turns an RSObjectTransformFunction node into nested UDF calls. When keep paths exist, the input
 * is first wrapped in OBJECT_KEEP_UDF together with an array of those paths. When set entries
 * exist, the result so far is then wrapped in OBJECT_SET_UDF together with a paths array and a
 * values array. Literal paths pass through PathSanitizer first. When both lists are empty, the
 * input expression is returned unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;


namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSObjectTransformFunctionReplacer : SingleReplaceAstDelegate<RSObjectTransformFunction, SqlExpr, RSToSnowContext>
{
    protected override SqlExpr NewNode(RSObjectTransformFunction node, RSToSnowContext ctx)
    {
        SqlExpr input = node.Input;
        if (!node.KeepValues.IsEmpty)
        {
            List<SqlExpr> keep = node.KeepValues
              .Select<SqlExpr, SqlExpr>(item => Sql.Argument(PathSanitizer(item)))
              .ToList();
            var keepArray = Sql.ArrayExpression(Sql.Lb(), Sql.Rb(), null, keep);
            // The keep step runs first, so any set step below wraps the already filtered object
            // rather than the raw input.
            input = ctx.UdfManager.GetUdfInvocation(
                "OBJECT_KEEP_UDF",
                Sql.ArgumentList(new[] { Sql.Argument(input), Sql.Argument(keepArray) }),
                ctx
            );
        }
        if (!node.SetValues.IsEmpty)
        {
            List<SqlExpr> paths = new List<SqlExpr>();
            List<SqlExpr> rowValues = new List<SqlExpr>();
            // SetValues alternates path and value, stepping by two; for example, [p1, v1, p2, v2]
            // yields paths [p1, p2] and values [v1, v2].
            for (int i = 0; i < node.SetValues.Count; i += 2)
            {
                paths.Add(PathSanitizer(node.SetValues[i]));
                rowValues.Add(node.SetValues[i + 1]);
            }
            var pathsArray = Sql.ArrayExpression(Sql.Lb(), Sql.Rb(), null, paths);
            var rowValuesArray = Sql.ArrayExpression(Sql.Lb(), Sql.Rb(), null, rowValues);
            var setArgumentList = Sql.ArgumentList(new[] { Sql.Argument(input), Sql.Argument(pathsArray), Sql.Argument(rowValuesArray) });
            // The values array stays parallel to the paths array, so index n of one matches index
            // n of the other.
            input = ctx.UdfManager.GetUdfInvocation("OBJECT_SET_UDF", setArgumentList, ctx);
        }

        return input;
    }

    /// <summary>
    /// Non-literal paths are returned untouched. A literal has its quotes removed by RemoveQuotes,
    /// then has every remaining double-quote character deleted, and is finally rebuilt as a new
    /// literal.
    /// </summary>
    private SqlExpr PathSanitizer(SqlExpr expr)
    {
        var literalExpr = expr as SqlLiteralExpr;
        if (literalExpr == null) return expr;  // if it is not literal, we cannot do anything, hence return the same

        string literalText = LiteralEmitterUtils.RemoveQuotes(literalExpr.Literal.Text).Replace("\"", string.Empty);
        return Sql.LiteralExpr(literalText);
    }
}
