/*
 * Turns an ORDER BY item written as a non-empty string literal, such as ORDER BY 'Total', into a
 * reference to the result column of that name. This happens only when the ORDER BY belongs
 * directly to a SELECT body or a set query. The literal's value is respelled as an identifier,
 * then put into canonical case.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOrderByStringLiteralAliasReplacer : TSqlSingleReplaceAstDelegate<SqlOrderDirection, SqlOrderDirection, TSqlToSnowContext>
    {
        private readonly TSqlToSnowNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlOrderByStringLiteralAliasReplacer(TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        protected override bool IsApplicable(SqlOrderDirection node, TSqlToSnowContext context)
            => TSqlStringLiteral.TryGetValue(node.Expr, out var alias)
                && alias.Length > 0
                && IsQueryOrderBy(context);

        protected override SqlOrderDirection NewNode(SqlOrderDirection node, TSqlToSnowContext ctx)
        {
            // This lookup cannot fail, because IsApplicable already succeeded on the same
            // expression with a non-empty value.
            TSqlStringLiteral.TryGetValue(node.Expr, out var alias);

            string identifierName = nameTransformer.TransformNameStringWithCanonicalCase(
                TSqlStringLiteralAliasIdent.SpellAsIdentifier(alias!));
            var resultSetColumnName = SqlEmit.Instance.SingleNameExpr(TSqlEmit.Instance.Ident(identifierName));
            return node.Copy(resultSetColumnName, null, null, ctx);
        }

        private static bool IsQueryOrderBy(TSqlToSnowContext context)
        {
            var parents = context.GetParents();
            // Stops at the first SqlOrderBy among the parents and reports whether the next entry
            // is a SELECT body or a set query. The bound i + 1 < Count keeps that next index in
            // range, so an ORDER BY with no entry after it yields false.
            for (int i = 0; i + 1 < parents.Count; i++)
            {
                if (parents[i] is SqlOrderBy)
                {
                    return parents[i + 1] is SqlSelectBody or SqlSetQuery;
                }
            }

            return false;
        }
    }
}
