namespace Miberia.Snow.Common.Utils
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Defines the <see cref="SqlTableAnalyzer" />.
    /// </summary>
    public class SqlTableAnalyzer
    {
        /// <summary>
        /// Checks if the table is a temporary table.
        /// </summary>
        /// <param name="table">The <see cref="SqlCreateTable"/>.</param>
        /// <returns>A <see cref="bool"/>.</returns>
        public virtual bool IsTemporaryTable(SqlCreateTable table)
        {
            // Only table starts derived from SqlCreateTableStartBase carry a scope; any other
            // start kind is reported as not temporary.
            if (table.TableStart is SqlCreateTableStartBase baseStart)
            {
                Option<SqlTableScope> tableScope = baseStart.TableScope;
                // With no scope present, Value is assumed not to be a SqlTemporaryScope, so the
                // result is false.
                return tableScope.Value is SqlTemporaryScope;
            }

            return false;
        }
    }
}
