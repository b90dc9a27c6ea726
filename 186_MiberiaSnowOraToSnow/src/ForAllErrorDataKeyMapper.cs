/*
 * Maps a field name to the target column name that a source DML statement writes it into, and
 * returns the field unchanged when no mapping is found. Resolve tries an INSERT with a VALUES list
 * first, pairing each value with its column by position. It then tries a MERGE whose USING clause
 * is a lateral subquery, matching select columns and taking their alias. Names are compared
 * unquoted and without regard to case.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public static class ForAllErrorDataKeyMapper
    {
        public static string Resolve(string field, ISqlDml? sourceDml)
        {
            if (sourceDml is null)
            {
                return field;
            }

            string mapped;
            // The INSERT mapping is tried before the MERGE one. Each helper resets mapped to field
            // on failure, so mapped is always assigned.
            if (TryMapInsertValues(sourceDml, field, out mapped)
                || TryMapMergeSelect(sourceDml, field, out mapped))
            {
                return mapped;
            }

            return field;
        }

        private static bool TryMapInsertValues(ISqlDml sourceDml, string field, out string mapped)
        {
            mapped = field;
            if (sourceDml is not SqlInsertStatement statement
                || statement.Body is not SqlInsertIntoBody body
                || !body.InsertBody.HasValue
                || body.InsertBody.Value is not SqlInsertValuesConstructor valuesConstructor)
            {
                return false;
            }

            var columnList = body.GetInsertColumnList();
            // When the INSERT body yields no column list, the column list attached to the VALUES
            // constructor is used instead.
            if (columnList is null && body.InsertBody.HasValue &&
                body.InsertBody.Value is SqlInsertValuesConstructor constructorWithColumns &&
                constructorWithColumns.ColumnList.HasValue)
            {
                columnList = constructorWithColumns.ColumnList.Value.ColumnList;
            }

            if (columnList is null)
            {
                return false;
            }

            var values = valuesConstructor.TableValueConstructor;
            // Columns and values are paired by position, so surplus entries on either side are
            // ignored. For example, 3 columns and 2 values compare only positions 0 and 1.
            var count = Math.Min(columnList.Count, values.Count);
            for (var index = 0; index < count; index++)
            {
                // Values that do not reduce to a member access are skipped, and the first value
                // matching the field decides the result.
                if (!TryGetField(values[index], out var valueField)
                    || !string.Equals(valueField, field, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (columnList[index] is not ISqlName name)
                {
                    continue;
                }

                var mappedName = name.GetName(NameFormat.Unquoted);
                // A matched column with an empty name ends the search with false rather than
                // trying later positions.
                if (string.IsNullOrEmpty(mappedName))
                {
                    return false;
                }

                mapped = mappedName;
                return true;
            }

            return false;
        }

        private static bool TryGetField(SqlExpr expression, out string field)
        {
            switch (expression)
            {
                case SqlExprAlias alias:
                    return TryGetField(alias.Expr, out field);
                case SqlParenthesizedExpr parenthesized:
                    {
                        var inner = parenthesized.GetExpr();
                        // The reference check stops endless recursion when GetExpr hands back the
                        // same parenthesized node.
                        if (!ReferenceEquals(inner, parenthesized))
                        {
                            return TryGetField(inner, out field);
                        }
                        break;
                    }
                // For a member access such as t.COL, only the member part, COL, is taken as the
                // field.
                case SqlMemberAccessExpr memberAccess:
                    field = memberAccess.Member.GetName(NameFormat.Unquoted);
                    return !string.IsNullOrEmpty(field);
            }

            field = string.Empty;
            return false;
        }

        private static bool TryMapMergeSelect(ISqlDml dml, string field, out string mapped)
        {
            mapped = field;
            if (dml is not SqlMergeStatement merge
                || merge.MergeUsing is not SqlMergeUsingTableReference { TableReference: OraLateralSubquery { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect source } } }
                || source.SelectBody is not { } selectBody)
            {
                return false;
            }

            foreach (var column in selectBody.Columns)
            {
                // Only aliased member accesses count. A matching column with an empty alias does
                // not end the loop, so later columns are still checked.
                if (column is not SqlExprAlias { Expr: SqlMemberAccessExpr memberAccess }
                    || !string.Equals(memberAccess.Member.GetName(NameFormat.Unquoted), field, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var alias = ((SqlExprAlias)column).GetAliasName();
                if (!string.IsNullOrEmpty(alias))
                {
                    mapped = alias;
                    return true;
                }
            }

            return false;
        }
    }
}
