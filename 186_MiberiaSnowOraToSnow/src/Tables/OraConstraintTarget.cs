/*
 * An immutable record that holds a constraint name, a cascade flag and an optional not-null
 * column.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.Tables
{
    internal sealed class OraConstraintTarget
    {
        /// <summary>
        /// If notNullColumn is left out, it stays null.
        /// </summary>
        internal OraConstraintTarget(SqlConstraintNameDefinition name, bool cascade, SqlName notNullColumn = null)
        {
            Name = name;
            Cascade = cascade;
            NotNullColumn = notNullColumn;
        }

        internal SqlConstraintNameDefinition Name { get; }
        internal bool Cascade { get; }
        internal SqlName NotNullColumn { get; }
    }
}
