/*
 * Builds the Snowflake scalar query for FOR JSON PATH from the inner query, the key tree and the
 * clause options. The inner query's columns are renamed by position to c1..cN under the alias
 * json_src, and the key tree is walked recursively into OBJECT_CONSTRUCT calls over those names.
 * Objects are aggregated into one array, optionally wrapped under a root key, and serialized to
 * text.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// Assembles the scalar query for FOR JSON PATH. Each row of the inner query becomes one
    /// OBJECT_CONSTRUCT nested by the key tree, the rows are collected with ARRAY_AGG and the
    /// result is serialized with TO_JSON. A HAVING COUNT(*) > 0 guard keeps an empty input from
    /// producing a row.
    /// </summary>
    public static class TSqlForJsonPathQueryBuilder
    {
        private const string SourceAlias = "json_src";
        /// <summary>
        /// Together with ColumnName, gives positional names: column index 0 becomes c1.
        /// </summary>
        private const string ColumnPrefix = "c";
        private const string CountAllArgument = "*";
        private const string NullLiteralText = "NULL";

        private static SqlEmit Sql => SqlEmit.Instance;

        public static SqlSelect Build(ISqlQuery innerQuery, TSqlForJsonPathKeyNode root, TSqlForJsonPathOptions options)
        {
            var array = Call("ARRAY_AGG", Sql.Argument(BuildObject(root, options.KeepNullValues)));
            SqlExpr value = array;
            // With a root name such as "items", the array becomes the value of that single key.
            if (options.RootName != null)
                value = Call("OBJECT_CONSTRUCT", Sql.Argument(StringLiteral(options.RootName)), Sql.Argument(array));

            // root.ColumnIndexes holds one entry per key, so the renamed column list matches the
            // select list width.
            var fromClause = Sql.FromClause(true, new List<SqlFromElement> {BuildSource(innerQuery, root.ColumnIndexes.Count)});
            var selectBody = Sql.SelectBody(null, new List<SqlExpr> { Call("TO_JSON", Sql.Argument(value)) },
                new List<SqlSelectBodyClause> { fromClause, BuildNonEmptyGuard() });
            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Emits key and value arguments in the order of the node's children; the KEEP_NULL variant
        /// is used when null values must stay as keys.
        /// </summary>
        private static SqlFunctionExpr BuildObject(TSqlForJsonPathKeyNode node, bool keepNullValues)
        {
            var arguments = new List<SqlArgumentBase>();
            foreach (var child in node.Children)
            {
                arguments.Add(Sql.Argument(StringLiteral(child.Key)));
                arguments.Add(Sql.Argument(BuildValue(child, keepNullValues)));
            }
            var function = keepNullValues ? "OBJECT_CONSTRUCT_KEEP_NULL" : "OBJECT_CONSTRUCT";
            return Sql.FunctionExpr(Sql.SingleNameExpr(function), Sql.ArgumentList(arguments));
        }

        /// <summary>
        /// A leaf reads its renamed source column directly; an interior node becomes a nested
        /// object.
        /// </summary>
        private static SqlExpr BuildValue(TSqlForJsonPathKeyNode node, bool keepNullValues)
        {
            if (node.IsLeaf)
                return Sql.SingleNameExpr(ColumnName(node.ColumnIndex));

            var mixed = BuildObject(node, keepNullValues);
            if (keepNullValues)
                return mixed;

            // Without null retention, the nested object is swapped for a NULL literal when the
            // condition over all columns under the node holds, instead of always emitting the
            // object.
            return Call("IFF", Sql.Argument(BuildAllNullCondition(node.ColumnIndexes)),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(NullLiteralText, LiteralKind.Null))), Sql.Argument(mixed));
        }

        /// <summary>
        /// Joins one null predicate per column with AND; an interior node always has at least one
        /// index, so the result is not null when called from BuildValue.
        /// </summary>
        private static SqlExpr BuildAllNullCondition(IReadOnlyList<int> columnIndexes)
        {
            SqlExpr result = null;
            foreach (var columnIndex in columnIndexes)
            {
                var predicate = Sql.NullPredicate(Sql.SingleNameExpr(ColumnName(columnIndex)), Sql.NullPredicateIsNotNull(null));
                result = result == null ? predicate : Sql.And(result, predicate);
            }
            return result;
        }

        /// <summary>
        /// The column list renames the derived table's columns by position, so the inner query's
        /// own column names never reach the generated expressions.
        /// </summary>
        public static SqlDerivedTableFactor BuildSource(ISqlQuery innerQuery, int columnCount)
        {
            var columns = new List<SqlName>();
            for (int i = 0; i < columnCount; i++)
                columns.Add(Sql.SimpleName(ColumnName(i)));

            var options = new List<ISqlTableFactorOption>
            {
                Sql.AsCorrelationName(true, Sql.SimpleName(SourceAlias)),
                Sql.ColumnNameList(Sequence.Create<SqlName, SqlComma>(columns)),
            };
            return Sql.DerivedTableFactor(Sql.SubQuery(innerQuery, true, true), options);
        }
        /// <summary>
        /// An aggregate without GROUP BY yields one row even over zero input rows; this guard drops
        /// that row so empty input returns no row.
        /// </summary>
        public static SqlHavingClause BuildNonEmptyGuard() => Sql.HavingClause(Sequence.Create<SqlExpr, SqlComma>(Sql.Gt(Call("COUNT", Sql.Argument(Sql.SingleNameExpr(CountAllArgument))), Sql.LiteralExpr(Sql.Literal(0)))));
        private static SqlFunctionExpr Call(string functionName, params SqlArgumentBase[] arguments) =>
            Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(new List<SqlArgumentBase>(arguments)));

        /// <summary>
        /// Doubles each single quote, so it's becomes it''s.
        /// </summary>
        private static SqlLiteralExpr StringLiteral(string value) =>
            Sql.LiteralExpr(Sql.Literal(value.Replace("'", "''")));

        public static string ColumnName(int index) => $"{ColumnPrefix}{index + 1}";
    }
}
