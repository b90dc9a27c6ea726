/*
 * Records, for each column definition, whether its written collation is a Windows one and whether
 * it is case-insensitive. The notes are collected in a store that belongs to a host statement. The
 * host is the last ancestor the context yields. Each note carries the name of the table or table
 * variable that defines the column, when one is found among the ancestors.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWindowsCollationColumnPreprocess : BaseSearchAstDelegate<SqlColumnDefinition, TSqlPreProcessContext>
    {
        protected override void Visit(SqlColumnDefinition node, TSqlPreProcessContext ctx)
        {
            Zenletia.Common.AST.Compound hostStatement = null;
            string hostName = null;
            // Every ancestor overwrites hostStatement, so it ends as the last one enumerated.
            // hostName likewise takes the last CREATE TABLE or table-variable declaration met.
            foreach (var ancestor in ctx.GetParents())
            {
                hostStatement = ancestor;
                if (ancestor is SqlCreateTable createTable)
                {
                    hostName = createTable.GetName().GetName(NameFormat.Original);
                }
                else if (ancestor is SqlLocalVariableDeclare localVariableDeclare &&
                         localVariableDeclare.DataType.HasValue &&
                         localVariableDeclare.DataType.Value is SqlDataTypeAttribute declaredType &&
                         declaredType.DataType is SqlTableType)
                {
                    // A table-variable declaration sets the host name only when it declares
                    // exactly one variable. With zero or several names, hostName keeps whatever
                    // value it already had, possibly null.
                    string declaredName = null;
                    var count = 0;
                    foreach (var name in localVariableDeclare.VariablesNames.Names)
                    {
                        declaredName = name.GetName(NameFormat.Original);
                        count++;
                    }
                    if (count == 1)
                    {
                        hostName = declaredName;
                    }
                }
            }
            // With no ancestors there is no statement to attach the note to, so the column is not
            // recorded.
            if (hostStatement == null)
            {
                return;
            }

            var written = WrittenCollation(node);
            TSqlWindowsCollationColumns.GetOrCreate(hostStatement, ctx.ItemInstance)
                .Note(hostName,
                      node.ColumnName.GetName(NameFormat.Original),
                      TSqlWindowsCollationColumns.IsWindows(written),
                      TSqlWindowsCollationColumns.IsCaseInsensitive(written));
        }

        /// <summary>
        /// Returns the name of the first COLLATE option on the column, or null when it has none.
        /// That null is passed on unchanged to the Windows and case-insensitivity checks.
        /// </summary>
        private static string WrittenCollation(SqlColumnDefinition column)
        {
            foreach (var option in column.ColumnOptions)
            {
                if (option is SqlCollate collation)
                {
                    return collation.CollationName.GetName(NameFormat.Original);
                }
            }

            return null;
        }
    }
}
