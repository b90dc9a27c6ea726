/*
 * Holds a subquery's column names, its projection columns, and a mapping from columns to
 * enclosing-query column names.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Models
{
    public sealed class SubqueryColumnScope
    {
        public List<SqlExprName> Columns { get; } = new();

        public HashSet<SqlExprName> ProjectionColumns { get; } = new();

        public Dictionary<SqlExprName, SqlExprName> EnclosingColumns { get; } =
            new();
    }
}
