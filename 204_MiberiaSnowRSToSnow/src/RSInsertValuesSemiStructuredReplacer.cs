/*
 * Turns a VALUES insert that calls ARRAY, JSON_PARSE or OBJECT into an insert from a query. Each
 * parenthesized row becomes its own SELECT, the rows are chained with UNION ALL, and the original
 * column list is kept. IsApplicable filters the shapes this handles, so NewNode can assume at
 * least one parenthesized row.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.RS.Script.Ast;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSInsertValuesSemiStructuredReplacer : SingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertValuesSubQuery, RSToSnowContext>
    {
        private const string DefaultValue = "DEFAULT";
        /// <summary>
        /// Function names are matched case-insensitively, so json_parse matches too.
        /// </summary>
        private static readonly HashSet<string> SuperFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ARRAY", "JSON_PARSE", "OBJECT"
        };

        protected override bool IsApplicable(SqlInsertValuesConstructor node, RSToSnowContext context)
        {
            // Inserts with an override or using clause, or with no rows, are left alone.
            if (node.OverrideClause.HasValue || node.UsingClause.HasValue || !node.TableValueConstructor.Any())
            {
                return false;
            }

            var rows = node.TableValueConstructor.ToList();
            if (!rows.All(row => row is SqlParenthesizedExpr))
            {
                return false;
            }

            var values = rows.OfType<SqlParenthesizedExpr>().SelectMany(row => row.Expr).ToList();
            // At least one value across all rows must call a listed function. A bare DEFAULT name
            // anywhere blocks the rewrite.
            return values.Any(IsSuperValue) && !values.Any(IsDefaultValue);
        }

        protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesConstructor node, RSToSnowContext ctx)
        {
            var selects = node.TableValueConstructor
                .OfType<SqlParenthesizedExpr>()
                .Select(row => Sql.Select(Sql.SelectBody(columns: row.Expr), null))
                .ToList();

            // Rows after the first become UNION ALL parts. For example, VALUES (1, ARRAY(2)), (3,
            // ARRAY(4)) gives SELECT 1, ARRAY(2) UNION ALL SELECT 3, ARRAY(4).
            var parts = selects.Skip(1)
                .Select(select => Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), select))
                .ToArray();

            ISqlQuery query = selects[0];
            // A single row stays a plain SELECT with no set operation.
            if (parts.Length > 0)
            {
                query = Sql.SetOperation(selects[0], parts);
            }

            var by = node.ColumnList.HasValue ? node.ColumnList.Value : null;
            return Sql.InsertValuesSubQuery(query, by, null, null);
        }

        private static bool IsSuperValue(SqlExpr value)
        {
            return value is SqlFunctionExpr function && SuperFunctions.Contains(function.GetFunctionName());
        }

        private static bool IsDefaultValue(SqlExpr value)
        {
            // The name is compared in simple-qualified form, case-insensitively.
            return value is SqlSingleNameExpr name && string.Equals(name.GetName(NameFormat.SimpleQualified), DefaultValue, StringComparison.OrdinalIgnoreCase);
        }
    }
}
