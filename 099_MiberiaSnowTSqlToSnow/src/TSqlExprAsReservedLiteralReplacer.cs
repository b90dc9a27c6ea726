/*
 * Rewrites a select item whose alias is a string literal into a plain identifier alias, but only
 * when the decoded name is a built-in bound name or a reserved keyword. IsApplicable and NewNode
 * decode the alias the same way, so NewNode relies on the check having already found a non-null
 * name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Column names written as string literals, like <c>SELECT 1 AS 'GO'</c>,
    /// are converted to simple column aliases.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlExprAsReservedLiteralReplacer : SingleReplaceAstDelegate<SqlExprAsLiteral, SqlExprAlias, TSqlToSnowContext>
    {
        private readonly ITSqlToSnowCanonicalNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlExprAsReservedLiteralReplacer(ITSqlToSnowCanonicalNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        public override PriorityLevel SCPriority => default(PriorityLevel) + 10;

        protected override bool IsApplicable(SqlExprAsLiteral node, TSqlToSnowContext ctx)
        {
            string? columnName = TSqlStringLiteralAliasIdent.DecodeColumnName(node.GetAliasName());
            if (columnName == null
                || (!TSqlReservedColumnNames.IsBuiltinBoundName(columnName)
                    && !TSqlToSnowNameTransformer.IsAnyReservedKeyword(columnName)))
            {
                return false;
            }

            // Items directly under a SELECT body that has a FOR clause, or a recorded FOR XML
            // element, keep their string alias as written.
            return !(ctx.Parent is TSqlSelectBody selectBody
                && (selectBody.ForClause is not null
                    || !string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause(selectBody, ctx.ItemInstance))));
        }

        protected override SqlExprAlias NewNode(SqlExprAsLiteral node, TSqlToSnowContext ctx)
        {
            string columnName = TSqlStringLiteralAliasIdent.DecodeColumnName(node.GetAliasName())!;
            // The decoded name is respelled as an identifier, then put into canonical case by the
            // injected transformer.
            string identifierName = nameTransformer.TransformNameStringWithCanonicalCase(
                TSqlStringLiteralAliasIdent.SpellAsIdentifier(columnName));
            // The rewritten alias keeps the AS keyword only if the original had one, and the
            // aliased expression is reused unchanged.
            return Sql.ExprAlias(
                node.Expr,
                Sql.AsClause(Sql.SimpleName(Sql.Ident(identifierName)), node.Alias.Aas.HasValue));
        }
    }
}
