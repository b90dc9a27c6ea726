using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Renders a value as text. A subquery selecting a single column keeps its shape and has
/// that column converted to text inside it, keeping any alias; any other value is converted
/// to text directly.
/// </summary>
public static class TSqlXmlRawTextStoreRendering
{
    public static SqlExpr RenderSubqueryAsText( SqlExpr value, TSqlToSnowContext ctx )
    {
        // Only a single-column SELECT subquery is rewritten; other subquery shapes are returned
        // unchanged.
        if( value is SqlSubQuery { QueryExpression: SqlSelect { SelectBody.Columns.Count: 1 } innerQuery } subquery )
        {
            var selected = innerQuery.SelectBody.Columns.First;
            // The alias is kept by converting inside it, so the outer query can still refer to the
            // column by name.
            SqlExpr renderedSelected = selected is SqlExprAliasBase aliased
                ? aliased.Copy( TSqlXmlExpressionBuilder.ToVarchar( aliased.Expr ), ctx )
                : TSqlXmlExpressionBuilder.ToVarchar( selected );

            // The rest of the body, such as FROM and WHERE, is carried over; only the column list
            // is replaced.
            var renderedBody = innerQuery.SelectBody.Copy( null, new List<SqlExpr> { renderedSelected }, null, ctx );

            return subquery.Copy(
                null, innerQuery.Copy( renderedBody, null, null, null, ctx ), null, ctx );
        }

        return value;
    }

    /// <summary>
    /// A subquery that cannot be rewritten is returned as is rather than wrapped, since converting
    /// the whole subquery would change its shape.
    /// </summary>
    public static SqlExpr RenderAsText( SqlExpr value, TSqlToSnowContext ctx ) =>
        value is SqlSubQuery subquery
            ? RenderSubqueryAsText( subquery, ctx )
            : TSqlXmlExpressionBuilder.ToVarchar( value );
}
