using Miberia.AnsiSql.Parser;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// PostgreSQL SQL Parser that extends ANSI SQL parsing with PostgreSQL-specific features
    /// </summary>
    public partial class PgParser : SqlParser
    {
    }
}
