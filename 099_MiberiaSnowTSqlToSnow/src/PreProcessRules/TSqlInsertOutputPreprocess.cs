using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Marks INSERT ... OUTPUT statements (produced by the ETL SQL Task) whose OUTPUT
    /// clause can be converted.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertOutputPreprocess : BaseSearchAstDelegate<SqlInsertStatement, TSqlPreProcessContext>
    {
        /// <summary>
        /// Column name whose presence in the INSERT column list provides a unique key per row.
        /// </summary>
        private const string ExecutionInstanceGuidColumn = "ExecutionInstanceGUID";

        protected override void Visit(SqlInsertStatement node, TSqlPreProcessContext ctx)
        {
            // Only SQL fragments that come from ETL packages are considered. For any other source,
            // or when the origin is null, the OUTPUT clause is left unmarked.
            if (!IsEtlSqlFragment(ctx))
            {
                return;
            }

            if (node.Body is not TSqlInsertBodyStatement insertBody)
            {
                return;
            }

            if (insertBody.IntoBody is not TSqlInsertIntoBodyStatement intoBody)
            {
                return;
            }

            // The OUTPUT clause may sit on the INTO body or on the insert body, and each is
            // checked separately. Both need the GUID column in the INTO column list.
            if (intoBody.OutputClause.HasValue && HasOnlyInsertedColumns(intoBody.OutputClause.Value) && HasDeterministicOrderingColumn(intoBody))
            {
                TSqlDecorations.MarkOutputClauseAsConvertible(intoBody.OutputClause.Value, ctx.ItemInstance);
            }
            if (insertBody.OutputClause.HasValue && HasOnlyInsertedColumns(insertBody.OutputClause.Value) && HasDeterministicOrderingColumn(intoBody))
            {
                TSqlDecorations.MarkOutputClauseAsConvertible(insertBody.OutputClause.Value, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Checks whether the OUTPUT clause only references INSERTED columns and
        /// no DELETED columns.
        /// </summary>
        private static bool HasOnlyInsertedColumns(SqlOutputClause outputClause)
        {
            bool hasInserted = false;
            bool hasDeleted = false;

            foreach (var expr in outputClause.ColumnList)
            {
                var name = expr.GetExpressionName(NameFormat.FriendlyName);
                // Unnamed expressions such as literals are ignored by the check and do not make a
                // clause convertible.
                if (name is null)
                {
                    continue;
                }

                // A bare INSERTED counts as well as qualified names such as INSERTED.Col. Matching
                // is case-insensitive.
                if (name.StartsWith("INSERTED.", StringComparison.OrdinalIgnoreCase) ||
                    name.Equals("INSERTED", StringComparison.OrdinalIgnoreCase))
                {
                    hasInserted = true;
                }
                else if (name.StartsWith("DELETED.", StringComparison.OrdinalIgnoreCase) ||
                         name.Equals("DELETED", StringComparison.OrdinalIgnoreCase))
                {
                    hasDeleted = true;
                }
            }

            // Only convert when there are no DELETED columns. If there are none at all,
            // treat as not convertible (nothing to OUTPUT).
            return hasInserted && !hasDeleted;
        }

        /// <summary>
        /// Checks whether the INSERT INTO column list contains a column that serves as
        /// a unique key per row.
        /// </summary>
        private static bool HasDeterministicOrderingColumn(TSqlInsertIntoBodyStatement intoBody)
        {
            // Without an explicit column list no row key can be shown, so the clause is not
            // convertible.
            if (!intoBody.ColumnList.HasValue)
            {
                return false;
            }

            var columns = intoBody.ColumnList.Value.Expr;
            if (columns is null || columns.Count == 0)
            {
                return false;
            }

            foreach (var expr in columns)
            {
                var name = expr.GetExpressionName(NameFormat.FriendlyName);
                if (IsDeterministicOrderingColumnName(name))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsEtlSqlFragment(TSqlPreProcessContext ctx)
        {
            var origin = ctx.ItemInstance?.Origin;
            if (origin is null)
            {
                return false;
            }

            return AssessmentDecorations.IsEtlSqlFragmentSource(origin);
        }

        /// <summary>
        /// Matches names that contain the execution instance GUID column name, using a
        /// case-insensitive "contains" check so that qualified names also match.
        /// </summary>
        private static bool IsDeterministicOrderingColumnName(string? columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            // This is a substring match, so a name such as dbo.ExecutionInstanceGUIDx would also
            // match.
            return columnName.IndexOf(ExecutionInstanceGuidColumn, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
