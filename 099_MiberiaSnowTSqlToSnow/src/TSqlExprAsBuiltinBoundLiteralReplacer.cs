using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites a string-literal column alias whose decoded name is one of the built-in bound column names into an
    /// identifier alias, using the column identifier given by <see cref="TSqlReservedColumnNames"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlExprAsBuiltinBoundLiteralReplacer
        : SingleReplaceAstDelegate<SqlExprAsLiteral, SqlExprAlias, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlExprAsLiteral node, TSqlToSnowContext ctx)
        {
            var name = TSqlStringLiteralAliasIdent.DecodeColumnName(node.GetAliasName());
            // A null decoded name means the alias does not decode to a column name, and the node
            // is left unchanged.
            if (name is null || !TSqlReservedColumnNames.IsBuiltinBoundName(name))
            {
                return false;
            }

            // A select that carries a FOR XML element name keeps its string alias.
            return ctx.Parent is not TSqlSelectBody body || string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause(body, ctx.ItemInstance));
        }

        protected override SqlExprAlias NewNode(SqlExprAsLiteral node, TSqlToSnowContext ctx)
        {
            // IsApplicable has already checked that the decoded name is non-null and a built-in
            // bound name, so the null-forgiving operator below relies on that check running first.
            var name = TSqlStringLiteralAliasIdent.DecodeColumnName(node.GetAliasName());

            // The expression is kept as it is, and the AS keyword is written only when the source
            // alias had one.
            return Sql.ExprAlias(
                node.Expr,
                Sql.AsClause(
                    Sql.SimpleName(Sql.Ident(TSqlReservedColumnNames.ToColumnIdentifier(name!))),
                    node.Alias.Aas.HasValue));
        }
    }
}
