using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// SQL parser that accepts PostgreSQL type names as type aliases and otherwise keeps the ANSI
    /// grammar unchanged.
    /// </summary>
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// The keywords that become a Pg alias here, in the order they are tried. Some entries use
        /// the ANSI Tokens class rather than the Pg one, so a keyword the base grammar also defines
        /// keeps one token kind across both grammars.
        /// </summary>
        private static readonly int[] PgTypeAliasKinds =
        {
            Tokens._BIGSERIAL,
            Miberia.AnsiSql.Parser.Tokens._BOOL,
            Tokens._BOX,
            Tokens._BPCHAR,
            Tokens._BYTEA,
            Tokens._CIDR,
            Tokens._CIRCLE,
            Tokens._DATERANGE,
            Miberia.AnsiSql.Parser.Tokens._FLOAT,
            Tokens._INET,
            Tokens._INT2,
            Tokens._INT4,
            Tokens._INT4RANGE,
            Tokens._INT8RANGE,
            Miberia.AnsiSql.Parser.Tokens._JSON,
            Miberia.AnsiSql.Parser.Tokens._JSON,
            Tokens._JSONB,
            Tokens._LINE,
            Tokens._LSEG,
            Tokens._MACADDR,
            Tokens._MACADDR8,
            Tokens._MONEY,
            Miberia.AnsiSql.Parser.Tokens._NAME,
            Tokens._NUMRANGE,
            Miberia.AnsiSql.Parser.Tokens._PATH,
            Tokens._PG_LSN,
            Tokens._PG_SNAPSHOT,
            Tokens._POINT,
            Tokens._POLYGON,
            Tokens._REFCURSOR,
            Tokens._SERIAL,
            Tokens._SERIAL2,
            Tokens._SERIAL4,
            Tokens._SERIAL8,
            Tokens._SMALLSERIAL,
            Miberia.AnsiSql.Parser.Tokens._TEXT,
            Tokens._TSQUERY,
            Tokens._TSRANGE,
            Tokens._TSTZRANGE,
            Tokens._TSVECTOR,
            Tokens._TXID_SNAPSHOT,
            Tokens._UUID,
            Miberia.AnsiSql.Parser.Tokens._VARYING,
            Miberia.AnsiSql.Parser.Tokens._XML
        };

        /// <summary>
        /// Returns an alias node built from the matched keyword token by ToSqlTypeAlias.
        /// </summary>
        protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
        {
            // Only keywords from this list become a Pg alias here; anything else goes to the ANSI
            // rule, so the standard alias keywords still parse. Once a keyword has matched, the
            // alias is built from it and the fallback is not tried.
            CursorForFragment<Token> cursor = default;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token keyword = cursor.c.Value;
                    foreach (int kind in PgTypeAliasKinds)
                    {
                        if (keyword != null && keyword.MλMatch(kind, this))
                        {
                            MλMatched(keyword);
                            cursor.c.SyncParent();
                            return ToSqlTypeAlias(keyword);
                        }
                    }
                    MλFailed(keyword);
                }
                cursor.c.Reset(root);
            }
            return base.TypeAliasKeyword(in s);
        }
    }
}
