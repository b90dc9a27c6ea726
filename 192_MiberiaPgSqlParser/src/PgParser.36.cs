using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// SQL parser that accepts PostgreSQL type names as type aliases and otherwise keeps the ANSI
    /// grammar unchanged.
    /// </summary>
    public class PgParser : SqlParser
    {
        /// <summary>
        /// Returns an alias node built from the matched keyword token by ToSqlTypeAlias.
        /// </summary>
        protected override SqlTypeAliasKeywordBase TypeAliasKeyword()
        {
            // Only keywords from this list become a Pg alias here; anything else goes to the ANSI
            // rule through ElseTry, so the standard alias keywords still parse. Some entries use
            // the ANSI Tokens class rather than the Pg one, so a keyword the base grammar also
            // defines keeps one token kind across both grammars. Each alternative is wrapped in
            // Fatal, so a problem after a keyword has matched is not silently passed on to the
            // fallback.
            return Alts<Token>.First(
                    Fatal(TryAll(Tokens._BIGSERIAL)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._BOOL)),
                    Fatal(TryAll(Tokens._BOX)),
                    Fatal(TryAll(Tokens._BPCHAR)),
                    Fatal(TryAll(Tokens._BYTEA)),
                    Fatal(TryAll(Tokens._CIDR)),
                    Fatal(TryAll(Tokens._CIRCLE)),
                    Fatal(TryAll(Tokens._DATERANGE)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._FLOAT)),
                    Fatal(TryAll(Tokens._INET)),
                    Fatal(TryAll(Tokens._INT2)),
                    Fatal(TryAll(Tokens._INT4)),
                    Fatal(TryAll(Tokens._INT4RANGE)),
                    Fatal(TryAll(Tokens._INT8RANGE)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._JSON)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._JSON)),
                    Fatal(TryAll(Tokens._JSONB)),
                    Fatal(TryAll(Tokens._LINE)),
                    Fatal(TryAll(Tokens._LSEG)),
                    Fatal(TryAll(Tokens._MACADDR)),
                    Fatal(TryAll(Tokens._MACADDR8)),
                    Fatal(TryAll(Tokens._MONEY)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._NAME)),
                    Fatal(TryAll(Tokens._NUMRANGE)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._PATH)),
                    Fatal(TryAll(Tokens._PG_LSN)),
                    Fatal(TryAll(Tokens._PG_SNAPSHOT)),
                    Fatal(TryAll(Tokens._POINT)),
                    Fatal(TryAll(Tokens._POLYGON)),
                    Fatal(TryAll(Tokens._REFCURSOR)),
                    Fatal(TryAll(Tokens._SERIAL)),
                    Fatal(TryAll(Tokens._SERIAL2)),
                    Fatal(TryAll(Tokens._SERIAL4)),
                    Fatal(TryAll(Tokens._SERIAL8)),
                    Fatal(TryAll(Tokens._SMALLSERIAL)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._TEXT)),
                    Fatal(TryAll(Tokens._TSQUERY)),
                    Fatal(TryAll(Tokens._TSRANGE)),
                    Fatal(TryAll(Tokens._TSTZRANGE)),
                    Fatal(TryAll(Tokens._TSVECTOR)),
                    Fatal(TryAll(Tokens._TXID_SNAPSHOT)),
                    Fatal(TryAll(Tokens._UUID)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._VARYING)),
                    Fatal(TryAll(Miberia.AnsiSql.Parser.Tokens._XML)))
                .MapT((Token k) => ToSqlTypeAlias(k))
                .ElseTry(base.TypeAliasKeyword);
        }
    }
}
