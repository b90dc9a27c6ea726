using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    internal static class TSqlXmlExpressionBuilder
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>Transact can nest XMLAGG/FOR XML inside expressions such as functions, so the sorted aggregate
        /// needs a scalar subquery before it can participate in that surrounding expression.</summary>
        internal static SqlExpr ScalarSubQuery(SqlExpr projection) =>
            ScalarSubQuery(Sql.Select(Sql.SelectBody(null, new System.Collections.Generic.List<SqlExpr> { projection }, null)));

        /// <summary>Keeps the scalar subquery wiring with the XML expression translation that emits it.</summary>
        internal static SqlExpr ScalarSubQuery(SqlSelect select) => Sql.SubQuery(select, true, true);

        /// <summary>Puts string literals in the AST shape Snowflake prints as quoted SQL text.</summary>
        internal static SqlExpr Text(string value) => Sql.LiteralExpr(Sql.Literal(value));

        /// <summary>Casts the value to VARCHAR with TO_VARCHAR.</summary>
        internal static SqlExpr ToVarchar(SqlExpr value) => TSqlFunctionCallBuilder.Call("TO_VARCHAR", new[] { value });
    }
}
