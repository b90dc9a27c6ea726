/*
 * Recognizes the three-statement pattern TRUNCATE TABLE target, ALTER TABLE source SWITCH TO
 * target, DROP TABLE source, and resolves column symbols for a table. TryMatch relies on
 * TSqlSwitchTableRewriteBuilder.TryGetNames to read the switch names. Every name check goes
 * through one comparer built from the TSql symbol key factory.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.AlterTable
{
    public static class TSqlSwitchTableFlow
    {
        /// <summary>
        /// Compares fully qualified names using keys from the TSql symbol key factory.
        /// </summary>
        private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

        public static bool TryMatch(
            ICompound previous,
            ICompound current,
            ICompound next,
            out TSqlSwitchAlterTableAction switchAction,
            out SqlDropTableStatement drop)
        {
            switchAction = null;
            drop = null;

            // Any error node rejects the pattern. So do more than one table name, any options, or
            // an IF clause on the DROP.
            if (previous is not SqlTruncateTableStatement truncate
                || next is not SqlDropTableStatement dropCandidate
                || truncate.IsError
                || current.IsError
                || dropCandidate.IsError
                || truncate.Names.Count != 1
                || truncate.Options.Count != 0
                || dropCandidate.TableNames.Count != 1
                || dropCandidate.IfNotExists.HasValue
                || dropCandidate.Options.Count != 0)
            {
                return false;
            }

            // The truncate must target the switch target, the drop must remove the switch source,
            // and a switch onto the same table is rejected. Example: TRUNCATE TABLE b; ALTER TABLE
            // a SWITCH TO b; DROP TABLE a matches, with the switch action and the DROP returned.
            if (!TSqlSwitchTableRewriteBuilder.TryGetNames(current, out var sourceName, out var targetName, out var candidateSwitch)
                || NamesEqual(sourceName, targetName)
                || !NamesEqual(truncate.Names.First, targetName)
                || !NamesEqual(dropCandidate.TableNames.First, sourceName))
            {
                return false;
            }

            switchAction = candidateSwitch;
            drop = dropCandidate;
            return true;
        }

        public static IColumnSymbol ResolveColumn(
            SqlName tableName,
            ITableSymbol table,
            string columnName,
            IAnsiSymbolResolver symbolResolver)
        {
            var column = table.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(columnName)) as IColumnSymbol;

            // On a miss in the table's own symbols, the resolver is tried with the written fully
            // qualified table name, then with the symbol's object name. Null is returned if all
            // three lookups fail.
            if (column != null)
            {
                return column;
            }

            var resolvedTableName = tableName.GetName(NameFormat.FullyQualified);

            return symbolResolver.GetSymbol<IColumnSymbol>($"{resolvedTableName}.{columnName}")
                ?? symbolResolver.GetSymbol<IColumnSymbol>($"{table.ObjectName}.{columnName}");
        }

        private static bool NamesEqual(SqlName left, SqlName right)
        {
            return NameComparer.Equals(
                left.GetName(NameFormat.FullyQualified),
                right.GetName(NameFormat.FullyQualified));
        }
    }
}
