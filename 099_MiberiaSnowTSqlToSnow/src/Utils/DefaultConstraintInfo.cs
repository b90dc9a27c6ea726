/*
 * Tracks T-SQL default constraints for each CREATE TABLE, in the order the tables are added.
 * Constraints gathered before any table go to the first table added. Each later table starts with
 * an empty list, and adding it clears the previous table's OtherFileDefaultConstraints.
 * DefaultConstraints and LastCreateTable both point at the newest table, so callers that append
 * through DefaultConstraints fill whichever table was added last.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public class CreateTableDefaultConstraints
    {
        public SqlCreateTable CreateTable { get; }

        public List<TSqlDefaultConstraintDefinition> OtherFileDefaultConstraints { get; } = new();

        public CreateTableDefaultConstraints(
            SqlCreateTable createTable,
            List<TSqlDefaultConstraintDefinition> defaultConstraints,
            string useDatabaseName)
        {
            CreateTable = createTable;
            DefaultConstraints = defaultConstraints;
            UseDatabaseName = useDatabaseName;
        }

        public string UseDatabaseName { get; }
        public List<TSqlDefaultConstraintDefinition> DefaultConstraints { get; }
        /// <summary>
        /// True when either list has an entry. For a later table that gets no constraints of its
        /// own, both lists are empty and this is false.
        /// </summary>
        public bool HasDefaults => DefaultConstraints.Count > 0 || OtherFileDefaultConstraints.Count > 0;
    }

    public class DefaultConstraintInfo
    {
        private readonly List<TSqlDefaultConstraintDefinition> beforeFirstCreateTable;

        private readonly List<CreateTableDefaultConstraints> createTables = new();

        public DefaultConstraintInfo(List<TSqlDefaultConstraintDefinition> defaultConstraint)
        {
            // ToList makes a new list, so later changes to the caller's list do not reach the
            // pending constraints.
            beforeFirstCreateTable = defaultConstraint.ToList();
        }

        public List<TSqlDefaultConstraintDefinition> DefaultConstraints
        {
            get
            {
                // Before the first AddCreateTable call there is no table, so reads and appends go
                // to the pending list.
                if (createTables.Count is 0)
                {
                    return beforeFirstCreateTable;
                }
                return createTables[^1].DefaultConstraints;
            }
        }

        public CreateTableDefaultConstraints LastCreateTable
        {
            get
            {
                if (createTables.Count is 0)
                {
                    return null;
                }
                return createTables[^1];
            }
        }

        public CreateTableDefaultConstraints AddCreateTable(SqlCreateTable createTable, string useDatabaseName)
        {
            var defaults = new List<TSqlDefaultConstraintDefinition>();
            // The first table takes the pending list itself, not a copy. Items appended through
            // DefaultConstraints before or after this call therefore end up in the same list.
            if (createTables.Count is 0)
            {
                defaults = beforeFirstCreateTable;
            }
            else
            {
                // Once a newer table exists, the previous table's OtherFileDefaultConstraints are
                // emptied, while its own DefaultConstraints are kept.
                createTables[^1].OtherFileDefaultConstraints.Clear();
            }

            var newCreatedTable = new CreateTableDefaultConstraints(createTable, defaults, useDatabaseName);
            createTables.Add(newCreatedTable);
            return newCreatedTable;
        }

        public CreateTableDefaultConstraints FindCreateTable(SqlCreateTable createTable)
        {
            // Returns null when no entry's CreateTable equals the argument under ==. If several
            // entries match, the first one added is returned.
            return createTables.Find(created => created.CreateTable == createTable);
        }
    }
}
