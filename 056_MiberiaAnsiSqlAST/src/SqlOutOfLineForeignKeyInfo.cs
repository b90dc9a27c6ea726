/*
 * Immutable holder for a named foreign-key relation: the child column list, the parent table and
 * the parent column list. The constructor stores each argument as given, with no checks, so the
 * lists are the caller's own instances.
 */
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST
{
    public sealed class SqlOutOfLineForeignKeyInfo
    {
        public SqlOutOfLineForeignKeyInfo(string name, IReadOnlyList<string> childColumns, string parentTable, IReadOnlyList<string>  parentColumns)
        {
            Name = name;
            ChildColumns = childColumns;
            ParentTable = parentTable;
            ParentColumns = parentColumns;
        }

        public string Name { get; }
        public IReadOnlyList<string> ChildColumns { get; }        
        public string ParentTable { get; }
        public IReadOnlyList<string> ParentColumns { get; }
    }
}
