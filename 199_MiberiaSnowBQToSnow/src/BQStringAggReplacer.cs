/*
 * Rewrites STRING_AGG calls into LISTAGG wrapped in NULLIF(..., ''), so an empty aggregated string
 * comes back as NULL. An ORDER BY inside the last argument moves into a WITHIN GROUP clause, and a
 * missing separator becomes ','. A LIMIT instead leaves the call unchanged, attaches an
 * unsupported-script decoration and marks the original function Pending. For example,
 * STRING_AGG(name ORDER BY id) becomes NULLIF(LISTAGG(name, ',') WITHIN GROUP (ORDER BY id), '').
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStringAggReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        private const string DefaultSeparator = ",";
        private const string LimitNotSupportedArgument = "LIMIT IN STRING_AGG IS";

        protected override object[] GetSelectionKeys()
        {
            return ["STRING_AGG"];
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var argsBuilder = node.ArgumentList.Arguments.ToBuilder();
            SqlOrderBy? sqlOrderBy = null;

            // Only the last argument is inspected, because when a separator is given the ORDER BY
            // or LIMIT follows it, as in STRING_AGG(x, '-' ORDER BY y).
            if (argsBuilder.Count > 0 && argsBuilder[argsBuilder.Count - 1] is SqlCompositeArgument compositeArg)
            {
                // LIMIT has no rewrite here, so the node is returned unchanged after the
                // decoration and status are set.
                if (compositeArg.PostArguments.OfType<SqlLimitClause>().Any())
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.ScriptUnsupported, CommentPos.Right, LimitNotSupportedArgument);
                    ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
                    return node;
                }
                sqlOrderBy = compositeArg.PostArguments.OfType<SqlOrderBy>().FirstOrDefault();
                argsBuilder[argsBuilder.Count - 1] = compositeArg.Copy(null, null, [
                        ], ctx);
            }


            // A lone value argument gets the default ',' separator. An empty argument list skips
            // both this step and the composite check.
            if (argsBuilder.Count == 1)
            {
                argsBuilder.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(DefaultSeparator))));
            }

            if (sqlOrderBy != null)
            {
                var withinGroup = Sql.WithinGroup(within: true, group: true, sqlOrderBy);

                return NullIf(Sql.CompositeFunction(
                    Sql.SingleNameExpr(Sql.Ident("LISTAGG")),
                    Sql.ArgumentList(argsBuilder.Build()),
                    [withinGroup]));
            }

            return NullIf(node.Copy(
                Sql.SingleNameExpr(Sql.Ident("LISTAGG")),
                 Sql.ArgumentList(argsBuilder.Build()),
            ctx));
        }

        /// <summary>
        /// NULLIF(expr, '') turns an empty-string aggregate into NULL.
        /// </summary>
        private static SqlFunctionExpr NullIf(SqlExpr expr)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("NULLIF")),
                Sql.ArgumentList(
                            [Sql.Argument(expr),Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty)))]));
        }
    }
}
