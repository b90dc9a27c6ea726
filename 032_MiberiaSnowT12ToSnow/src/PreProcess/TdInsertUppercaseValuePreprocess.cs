/*
 * Hands the values of an INSERT into a named table, together with their target column names, to
 * TdUppercaseValueHelper, which pairs values and columns by position.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdInsertUppercaseValuePreprocess : BaseSearchAstDelegate<AnsiSql.AST.SqlInsertStatement, T12PreProcessContext>
    {
        protected override void Visit(AnsiSql.AST.SqlInsertStatement node, T12PreProcessContext ctx)
        {
            // Only the INSERT INTO body form is handled; any other body is left alone.
            if (node.Body is not AnsiSql.AST.SqlInsertIntoBody insertBody)
            {
                return;
            }

            var tableName = (insertBody.InsertionTarget as AnsiSql.AST.SqlInsertionTargetName)
                ?.InsertionTarget.GetName(AnsiSql.AST.NameFormat.SqlText);
            // A target that is not a plain name, or whose name is empty, leaves no table to check
            // the columns against.
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            // In a VALUES form with a column list, each value is paired with the column at the
            // same position.
            if (insertBody.InsertBody.Value is TdInsertColumnsValuesSequence columnsValues)
            {
                TdUppercaseValueHelper.MarkValuesByPositionalColumns(
                    columnsValues.ValuesSequence.Expressions.ToArrayList(),
                    columnsValues.ColumnNamesSequence.ColumnNames.ToArrayList(),
                    tableName, ctx);
            }
            else if (insertBody.InsertBody.Value is TdInsertColumnsSelect columnsSelect &&
                columnsSelect.Select is AnsiSql.AST.SqlSelect select &&
                columnsSelect.ColumnNamesSequence.HasValue)
            {
                // INSERT ... SELECT is handled only with an explicit column list, pairing each
                // select column with the listed column at the same index.
                TdUppercaseValueHelper.MarkValuesByPositionalColumns(
                    select.SelectBody.Columns.ToArrayList(),
                    columnsSelect.ColumnNamesSequence.Value.ColumnNames.ToArrayList(),
                    tableName, ctx);
            }
        }
    }
}
