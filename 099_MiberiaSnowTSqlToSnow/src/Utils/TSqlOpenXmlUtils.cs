/*
 * Rewrites T-SQL OPENXML queries for the Snowflake output. During preprocessing,
 * CheckXmlOpenFunction scans the FROM clause for OPENXML calls that carry a WITH column list. It
 * collects the path, a flag for invalid parameters and each column's name and size on one
 * provider, and attaches that provider to the select body. During transformation,
 * TransformSelectOptions reads that attached information back. For a SELECT * with at least one
 * column definition and valid parameters, it swaps the star for one Left(...) AS name expression
 * per column.
 */
using Zenletia.Matchine.Runtime;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Snow.TSqlToSnow;
using System;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public static class TSqlOpenXmlUtils
    {
        private static SqlEmit Sql = SqlEmit.Instance;
        private static SfEmit Sf = SfEmit.Instance;
        private static TSqlEmit TSql = TSqlEmit.Instance;
        public static TSqlSelectBody TransformSelectOptions(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            var info = TSqlDecorations.GetOpenXmlInformation(node, ctx.ItemInstance);
            // Only the first select column is checked, so "*, x" still counts as select-all.
            // Invalid parameters leave the statement unchanged.
            if (info.ColumnDefinitions.Count > 0 && IsSelectAll(node.Columns.First) && !info.InvalidParameters)
            {
                var newColumns = CreateLeftColumn(info);
                return TSql.SelectBody(node.StartOptions, newColumns, node.SelectBodyClauses);
            }
            return node;
        }

        public static void CheckXmlOpenFunction(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            var isOpenXml = false;
            if (node.FromClause is not null && !node.FromClause.IsError)
            {
                // One provider is shared by every table in the FROM clause, so several OPENXML
                // calls add to the same column definitions.
                var provider = new TSqlOpenXmlProvider();
                foreach (var tableValuedFunction in node.FromClause.Tables)
                {
                    if (tableValuedFunction is SqlTableValuedFunctionCall tableExpression && IsOpenXml(tableExpression, provider))
                    {
                        isOpenXml = true;
                    }
                }
                if(isOpenXml)
                {
                    TSqlDecorations.SetOpenXmlInformation(node, provider, ctx.ItemInstance);
                }
            }
        }

        public static bool InvalidParameters(SqlArgumentList args)
        {
            if (args.Arguments.Count >= 2)
            {
               if (args.Arguments[1] is SqlArgument argument)
               {
                    if (argument.Expr is SqlLiteralExpr literal)
                    {
                        return literal.Literal is not SqlNlString;
                    }
               }
               // Reached when the second entry is not a plain SqlArgument, or its expression is
               // not a literal.
               return true;
            }
            return false;
        }
        private static bool IsOpenXml(SqlTableValuedFunctionCall tableValuedFunction, TSqlOpenXmlProvider provider)
        {
            var isOpenXml = false;
            // Only calls named OPENXML in any letter case count, and only when they have a WITH
            // table-hint clause.
            if (tableValuedFunction.HasOptionType<TSqlWithTableHintClause>()
                && tableValuedFunction.Name.GetName(NameFormat.StrictSQL).Equals("OPENXML", StringComparison.CurrentCultureIgnoreCase))
            {
                provider.AddPath(tableValuedFunction.ArgumentList);
                provider.InvalidParameters = InvalidParameters(tableValuedFunction.ArgumentList);
                var hints = ((TSqlCommaSeparatedTableHints)tableValuedFunction.GetOption<TSqlWithTableHintClause>().TableHints).TableHints;
                // Every hint is recorded on the provider, but the returned flag comes only from
                // the last hint processed.
                foreach (var hint in hints)
                {
                    isOpenXml = ProcessWithColumnDefinition(hint, provider);
                }
            }
            return isOpenXml;
        }

        private static bool ProcessWithColumnDefinition(TSqlTableHint hint, TSqlOpenXmlProvider provider)
        {
            // Hints other than column definitions, and columns without a simple data type, add
            // nothing to the provider.
            if (hint is not TSqlColumnDefinitionTableHint columnHint)
            {
                return false;
            }
 
            var columnName = columnHint.ColumnName.GetName(NameFormat.StrictSQL);

            if (columnHint.DataType is not TSqlSimpleDataType type)
            {
                return false;
            }
            var typeSize = type.DataTypeSize;
            var columnTypeProperties = GetPrecision(typeSize.Value);
            // The column name is the key, so a repeated column name keeps a single entry.
            provider.ColumnDefinitions[columnName] = columnTypeProperties;
            return true;
        }

        /// <summary>
        /// When no precision is given, the size falls back to the string "100". Otherwise the
        /// precision value is converted by GetPrecisionValue.
        /// </summary>
        private static string GetPrecision(SqlDataTypeSize typeSize)
        {
            if (typeSize is not null && typeSize.Precision.HasValue)
            {
                return typeSize.Precision.Value.GetPrecisionValue();
            }
            return "100";
        }

        /// <summary>
        /// Builds one select expression per recorded column, in the order the provider's dictionary
        /// enumerates them.
        /// </summary>
        private static List<SqlExpr> CreateLeftColumn(TSqlOpenXmlProvider provider)
        {
            var columns = new List<SqlExpr>();
            foreach (var columnDefinition in provider.ColumnDefinitions)
            {
                columns.Add(CreateLeftColumn(columnDefinition, provider.CollectionName));
            }
            return columns;
        }

        private static SqlExpr CreateLeftColumn(KeyValuePair<string, string> columnDefinition, string collectionName)
        {
            var arrayAccess = Sql.ArrayAccess(
                                Sf.SemiStructuredAccessExpression(
                                    Sql.SingleNameExpr("value"),
                                    Sql.SimpleName(collectionName.Replace("'", string.Empty))
                                ),
                                Sql.DimsExpr(
                                    Sql.LiteralExpr(Sql.NlString("@" + columnDefinition.Key))
                                )
                            );
            var firstArgument = Sql.Argument(arrayAccess);
            var secondArgument = Sql.Argument(Sql.LiteralExpr(columnDefinition.Value));
            var arguments = new List<SqlArgumentBase>
            {
                firstArgument,
                secondArgument
            };
            var argumentList = Sql.ArgumentList(arguments);
            // The alias name is taken from the text of a national string literal built from the
            // key, and aas: true emits the AS keyword.
            var asClause = Sql.AsClause(Sql.SimpleName(Sql.NlString(columnDefinition.Key).Text), aas: true);
            return Sql.ExprAlias(Sql.FunctionExpr(Sql.SingleNameExpr("Left"), argumentList), asClause);
        }

        /// <summary>
        /// Requires an unqualified single-name expression whose name is exactly "*".
        /// </summary>
        private static bool IsSelectAll(SqlExpr node)
        {
            return node is TSqlSingleNameExpr col && col.GetName(NameFormat.StrictSQL).Equals("*");
        }
    }
}
