using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Marks the value expressions of the update and insert clauses of a <see cref="TdMergeStatement"/> whose target columns are declared uppercase, using the same helper as <see cref="TdInsertUppercaseValuePreprocess"/>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdMergeUppercaseValuePreprocess : BaseSearchAstDelegate<TdMergeStatement, T12PreProcessContext>
    {
        protected override void Visit(TdMergeStatement node, T12PreProcessContext ctx)
        {
            // Only a named target can be checked for uppercase columns; a subquery target leaves
            // the statement unchanged.
            var tableName = (node.Target as SqlMergeTargetName)?.Name?.GetName(NameFormat.SqlText);
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            foreach (var op in node.MergeOperation)
            {
                // Every merge operation is matched against this clause type, and its query
                // specification is then checked as an update or an insert; anything else is
                // skipped.
                if (op is not SqlMergeWhenMatchedClause
                    {
                        MergeQuerySpecification: var qs
                    })
                {
                    continue;
                }

                if (qs is TdMergeUpdStatement upd)
                {
                    // Each SET assignment is checked against the merge target's columns.
                    MarkSetClauseValues(upd.SetClauseList, tableName, ctx);
                    continue;
                }

                if (qs is SqlMergeUpdateSpecification upd2)
                {
                    // Same treatment for the plain UPDATE specification.
                    MarkSetClauseValues(upd2.SetClauseList, tableName, ctx);
                    continue;
                }

                if (qs is not TdMergeInsertStatement insertStatement)
                {
                    continue;
                }

                MarkMergeInsertValues(insertStatement, tableName, ctx);
            }
        }

        private void MarkSetClauseValues(Sequence<SqlExpr, SqlComma> setClauseList, string tableName, T12PreProcessContext ctx)
        {
            foreach (var clause in setClauseList)
            {
                TdUppercaseValueHelper.MarkAssignmentIfTargetUppercase(clause, tableName, ctx);
            }
        }

        /// <summary>
        /// Marks the values of a merge insert: by position against its column list when it has one, otherwise by pairing the left and right sides of <c>column = value</c> arguments.
        /// </summary>
        private void MarkMergeInsertValues(TdMergeInsertStatement insertStatement, string tableName, T12PreProcessContext ctx)
        {
            // An insert with no arguments has nothing to mark.
            var values = insertStatement.Body.Arguments.ToArrayList();
            if (values.Count == 0)
            {
                return;
            }

            if (insertStatement.Columns is { HasValue: true } columns)
            {
                TdUppercaseValueHelper.MarkValuesByPositionalColumns(values, columns.Value.ColumnList.ToArrayList(), tableName, ctx);
            }
            else if (values[0] is SqlEql)
            {
                // No explicit column list: each assignment supplies its target column and its value.
                var targetNames = new List<SqlExpr>(values.Count);
                var sourceValues = new List<SqlExpr>(values.Count);
                foreach (var assignment in values)
                {
                    if (assignment is SqlEql assignmentExpr)
                    {
                        targetNames.Add(assignmentExpr.Left);
                        sourceValues.Add(assignmentExpr.Right);
                    }
                }
                TdUppercaseValueHelper.MarkValuesByPositionalColumns(sourceValues, targetNames, tableName, ctx);
            }
        }
    }
}
